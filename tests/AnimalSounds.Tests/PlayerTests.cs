/*
 * Drives the player controls on the animal list: start and pause, next and previous, shuffle,
 * repeat and the seek bar. A test taps or seeks, then reads the drawn rows, where the playing row
 * ends with the sound_32 marker, or queries the MainActivity's audio service directly. Tests that
 * wait for a sound to end or for the duration texts poll with real sleeps, so they depend on
 * playback time.
 */
using System;
using System.Linq;
using System.Threading;
using Android;
using Xunit;
using static AnimalSounds.Tests.PhoneTests;

namespace AnimalSounds.Tests
{
    /// <summary>The player controls on the list, run on the stand-in phone.</summary>
    public class PlayerTests
    {
        static string[] Lines(string text) => text.Split('\n');

        static int PlayingRow(Phone phone)
        {
            // Fails unless exactly one row carries the play marker, so the index returned below is
            // never ambiguous and never -1.
            Assert.Single(Rows(phone), row => row.EndsWith("imageView_play: sound_32"));
            return Array.FindIndex(Rows(phone), row => row.EndsWith("imageView_play: sound_32"));
        }

        /// <summary>Moves the sound to its last moments and lets it end.</summary>
        static void EndSound(Phone phone, int percent)
        {
            phone.Do("seek " + percent);
            // Polls up to 30 times at 50 ms until the sound stops or its position drops to 3000 ms
            // or below; seeking to 98 percent of a sound of about four seconds lands near 3900 ms,
            // so a lower position means it began again.
            for (int i = 0; i < 30 && Service(phone).IsMediaPlayerPlaying() && Service(phone).GetMediaPlayerCurrentPosition() > 3000; i++)
            {
                Thread.Sleep(50);
                phone.Do("show");
            }
        }

        [Fact]
        public void StartPausePlaysTheFirstAnimalThenPausesAndStartsAgain()
        {
            var phone = Start();

            Assert.Contains("  imageButtonStartPause: pause_mavi", Lines(phone.Do("tap imageButtonStartPause")));
            Assert.Equal(0, PlayingRow(phone));

            Assert.Contains("  imageButtonStartPause: play", Lines(phone.Do("tap imageButtonStartPause")));
            Assert.False(Service(phone).IsMediaPlayerPlaying());
            Assert.DoesNotContain("sound_32", Rows(phone)[0]);

            phone.Do("tap imageButtonStartPause");
            Assert.True(Service(phone).IsMediaPlayerPlaying());
            Assert.Equal(0, PlayingRow(phone));
        }

        [Fact]
        public void NextAndPreviousWrapAroundTheEndsAndShuffleTakesAnotherRow()
        {
            var phone = Start();
            phone.Do("tap imageButtonPrevious");
            // With nothing playing yet, Previous goes to the last row, 49, and Next from 49 wraps
            // back to row 0.
            Assert.Equal(49, PlayingRow(phone));
            phone.Do("tap imageButtonNext");
            Assert.Equal(0, PlayingRow(phone));
            phone.Do("tap imageButtonPrevious");
            Assert.Equal(49, PlayingRow(phone));

            phone.Do("tap imageButtonShuffle");
            var rows = Enumerable.Range(0, 20).Select(i =>
            {
                phone.Do("tap imageButtonNext");
                return PlayingRow(phone);
            }).Prepend(49).ToList();
            // Each pair is (new row, previous row). No Next may replay the same row, and at least
            // one step must leave sorted order, in which 49 would be followed by 0.
            Assert.All(rows.Skip(1).Zip(rows), pair => Assert.NotEqual(pair.First, pair.Second));
            Assert.Contains(rows.Skip(1).Zip(rows), pair => pair.First != (pair.Second + 1) % 50);
        }

        [Fact]
        public void ShuffleAndRepeatToggleTheirIconsAndSayItInAToast()
        {
            var phone = Start();
            // A row is played first so that the repeat marker below has a row to appear on.
            phone.Do("item 2");

            Assert.Contains("  imageButtonShuffle: shuffle_48", Lines(phone.Do("tap imageButtonShuffle")));
            Assert.Equal("Toast: Shuffle", phone.Events.Last());
            Assert.Contains("  imageButtonShuffle: shuffle_48_gray", Lines(phone.Do("tap imageButtonShuffle")));
            Assert.Equal("Toast: Sorted", phone.Events.Last());

            Assert.Contains("  imageButtonRepeat: repeat_48", Lines(phone.Do("tap imageButtonRepeat")));
            Assert.Equal("Toast: Repeat on", phone.Events.Last());
            Assert.Contains("imageView_repeat: repeat_32", Rows(phone)[2]);
            Assert.Contains("  imageButtonRepeat: repeat_48_gray", Lines(phone.Do("tap imageButtonRepeat")));
            Assert.Equal("Toast: Repeat off", phone.Events.Last());
            Assert.DoesNotContain("repeat_32", Rows(phone)[2]);
        }

        [Fact]
        public void AnEndedSoundStartsAgainWithRepeatOnAndLosesItsMarkerWithRepeatOff()
        {
            var phone = Start();
            phone.Do("tap imageButtonRepeat");
            phone.Do("item 4");

            EndSound(phone, 98);
            Assert.True(Service(phone).IsMediaPlayerPlaying());
            // With repeat on, the ended sound restarts from near its start and stays on the same
            // row.
            Assert.InRange(Service(phone).GetMediaPlayerCurrentPosition(), 0, 1000);
            Assert.Equal(4, PlayingRow(phone));

            phone.Do("tap imageButtonRepeat");
            EndSound(phone, 99);
            Assert.False(Service(phone).IsMediaPlayerPlaying());
            Assert.DoesNotContain("sound_32", Rows(phone)[4]);
            Assert.Contains("  imageButtonStartPause: play", Lines(phone.Screen()));
        }

        [Fact]
        public void TheSeekBarMovesTheSoundAndFollowsIt()
        {
            var phone = Start();
            phone.Do("item 0");

            phone.Do("seek 50");
            // Half of the sound lands between 2000 and 2500 ms, so the sound lasts about four to
            // five seconds.
            Assert.InRange(Service(phone).GetMediaPlayerCurrentPosition(), 2000, 2500);

            string screen = "";
            // The screen is read after at least one 100 ms pause and up to 30 times until the
            // duration texts show. The sound keeps playing meanwhile, so the check accepts 00:02
            // or 00:03, and 50 or 75 on the seek bar.
            for (int i = 0; i < 30 && !screen.Contains("textViewTotalDuration"); i++)
            {
                Thread.Sleep(100);
                screen = phone.Do("show");
            }
            Assert.Matches("textViewCurrentDuration: 00:0[23]\n  seekBar: (50|75)/100\n  textViewTotalDuration: 00:04", screen);
        }
    }
}
