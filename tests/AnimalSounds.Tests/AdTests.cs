using System.Linq;
using AnimalSounds.Ad;
using Xunit;
using static AnimalSounds.Tests.PhoneTests;

namespace AnimalSounds.Tests
{
    /// <summary>The ads and the options menu on the list, run on the stand-in phone.</summary>
    public class AdTests
    {
        [Fact]
        public void TheListShowsTheBanner()
        {
            var phone = Start();

            Assert.Contains("  AdView: banner ad YOUR_ADMOB_BANNER_UNIT_ID", phone.Screen().Split('\n'));
        }

        [Fact]
        public void TheEleventhTapOpensAnInterstitialThatPausesTheSoundUntilClosedOnEveryVisit()
        {
            var phone = Start();
            // The tap counter is static, so it outlives earlier phones and tests; it is zeroed
            // here so the count begins with this test.
            InterstitialAdOperation.tickCount = 0;

            for (int visit = 0; visit < 2; visit++)
            {
                for (int row = 0; row < 10; row++)
                {
                    Assert.StartsWith("== Animal Sounds", phone.Do("item " + row));
                }
                // Ten row taps leave the list on screen, and the eleventh, on row 10, shows the
                // full-screen ad instead while the sound stays paused.
                Assert.StartsWith("[full-screen ad YOUR_ADMOB_INTERSTITIAL_UNIT_ID", phone.Do("item 10"));
                Assert.False(Service(phone).IsMediaPlayerPlaying());

                phone.Do("back");
                Assert.True(Service(phone).IsMediaPlayerPlaying());
                Assert.EndsWith("imageView_play: sound_32", Rows(phone)[10]);

                // Leaving the list and reopening it starts the second pass, which must bring up
                // the ad again on its eleventh tap.
                phone.Do("back");
                phone.Do("tap btnAnimals");
            }
        }

        [Fact]
        public void TheMenuSharesTheAppAndMailsFeedback()
        {
            var phone = Start();

            phone.Do("menu tellAFriend");
            // The share text is wrapped in a chooser intent, whose extras hold the inner SEND
            // intent and the chooser title.
            Assert.Equal("Intent for another app: { act=android.intent.action.CHOOSER android.intent.extra.INTENT={ act=android.intent.action.SEND typ=text/plain"
                + " android.intent.extra.SUBJECT=Animal Sounds android.intent.extra.TEXT=Hear the sounds of fifty animals, from the bee to the giraffe. }"
                + " android.intent.extra.TITLE=Tell a friend }", phone.Events.Last());

            phone.Do("menu sendFeedback");
            Assert.Equal("Intent for another app: { act=android.intent.action.SENDTO dat=mailto:feedback@example.com"
                + " android.intent.extra.SUBJECT=Animal Sounds feedback }", phone.Events.Last());
        }
    }
}
