#pragma warning disable 1591

namespace AnimalSounds {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public class Resource {
        static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }
        
        public static void UpdateIdValues() {
        }
        
        public class Attribute {
            
            public const int adSize = 2130771971;
            public const int adSizes = 2130771972;
            public const int adUnitId = 2130771973;
            public const int circleCrop = 2130771970;
            public const int imageAspectRatio = 2130771969;
            public const int imageAspectRatioAdjust = 2130771968;
            
            static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Attribute() {
            }
        }
        
        public class Color {
            
            public const int brown = 2131230720;
            public const int custom = 2131230721;
            public const int mediaplayer = 2131230722;
            
            static Color() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Color() {
            }
        }
        
        public class Dimension {
            
            public const int activity_horizontal_margin = 2131296256;
            public const int activity_vertical_margin = 2131296257;
            
            static Dimension() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Dimension() {
            }
        }
        
        public class Drawable {
            
            public const int ari = 2130837504;
            public const int aslan = 2130837505;
            public const int at = 2130837506;
            public const int ayi = 2130837507;
            public const int balina = 2130837508;
            public const int baykus = 2130837509;
            public const int cita = 2130837510;
            public const int deve = 2130837511;
            public const int esek = 2130837512;
            public const int fare = 2130837513;
            public const int fil = 2130837514;
            public const int flamingo = 2130837515;
            public const int fok = 2130837516;
            public const int geyik = 2130837517;
            public const int guvercin = 2130837518;
            public const int hindi = 2130837519;
            public const int horoz = 2130837520;
            public const int icon = 2130837521;
            public const int inek = 2130837522;
            public const int intro1 = 2130837523;
            public const int kanarya = 2130837524;
            public const int kanguru = 2130837525;
            public const int kaplan = 2130837526;
            public const int karga = 2130837527;
            public const int kartal = 2130837528;
            public const int kaz = 2130837529;
            public const int keci = 2130837530;
            public const int kedi = 2130837531;
            public const int kopek = 2130837532;
            public const int koyun = 2130837533;
            public const int kugu = 2130837534;
            public const int kurbaga = 2130837535;
            public const int kurt = 2130837536;
            public const int leylek = 2130837537;
            public const int mail = 2130837538;
            public const int marti = 2130837539;
            public const int maymun = 2130837540;
            public const int next = 2130837541;
            public const int ordek = 2130837542;
            public const int panda = 2130837543;
            public const int papagan = 2130837544;
            public const int pause_mavi = 2130837545;
            public const int pelikan = 2130837546;
            public const int penguen = 2130837547;
            public const int play = 2130837548;
            public const int previous = 2130837549;
            public const int red_button = 2130837550;
            public const int repeat_32 = 2130837551;
            public const int repeat_48 = 2130837552;
            public const int repeat_48_gray = 2130837553;
            public const int serce = 2130837554;
            public const int share = 2130837555;
            public const int shuffle_48 = 2130837556;
            public const int shuffle_48_gray = 2130837557;
            public const int sincap = 2130837558;
            public const int sivrisinek = 2130837559;
            public const int sound_32 = 2130837560;
            public const int star_32 = 2130837561;
            public const int star_sari_32 = 2130837562;
            public const int start = 2130837563;
            public const int tavsan = 2130837564;
            public const int tavuk = 2130837565;
            public const int tavuskusu = 2130837566;
            public const int tilki = 2130837567;
            public const int yesil = 2130837568;
            public const int yilan = 2130837569;
            public const int yunus = 2130837570;
            public const int zebra = 2130837571;
            public const int zurafa = 2130837572;
            
            static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Drawable() {
            }
        }
        
        public class Id {
            
            public const int adjust_height = 2131427328;
            public const int adjust_width = 2131427329;
            public const int btnAnimals = 2131427331;
            public const int btnFavorites = 2131427332;
            public const int customViewForLine = 2131427336;
            public const int imageButtonNext = 2131427346;
            public const int imageButtonPrevious = 2131427344;
            public const int imageButtonRepeat = 2131427343;
            public const int imageButtonShuffle = 2131427347;
            public const int imageButtonStartPause = 2131427345;
            public const int imageView_favorite = 2131427352;
            public const int imageView_logo = 2131427349;
            public const int imageView_play = 2131427356;
            public const int imageView_repeat = 2131427351;
            public const int linearLayout1 = 2131427348;
            public const int linearLayout2 = 2131427355;
            public const int linearLayoutBottom = 2131427342;
            public const int linearLayoutBottomAll = 2131427337;
            public const int linearLayoutSeekBar = 2131427338;
            public const int mainLayout = 2131427333;
            public const int none = 2131427330;
            public const int relativeLayoutTop = 2131427350;
            public const int seekBar = 2131427340;
            public const int sendFeedback = 2131427358;
            public const int songListView = 2131427334;
            public const int tellAFriend = 2131427357;
            public const int textViewCurrentDuration = 2131427339;
            public const int textViewName = 2131427353;
            public const int textViewNameOther = 2131427354;
            public const int textViewNoFavorites = 2131427335;
            public const int textViewTotalDuration = 2131427341;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public class Integer {
            
            public const int google_play_services_version = 2131099648;
            
            static Integer() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Integer() {
            }
        }
        
        public class Layout {
            
            public const int Intro = 2130903040;
            public const int Main = 2130903041;
            public const int SongListItem = 2130903042;
            public const int TestLayout = 2130903043;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        public class Menu {
            
            public const int menu = 2131361792;
            
            static Menu() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Menu() {
            }
        }
        
        public class Raw {
            
            public const int ari = 2130968576;
            public const int aslan = 2130968577;
            public const int at = 2130968578;
            public const int ayi = 2130968579;
            public const int balina = 2130968580;
            public const int baykus = 2130968581;
            public const int cita = 2130968582;
            public const int deve = 2130968583;
            public const int esek = 2130968584;
            public const int fare = 2130968585;
            public const int fil = 2130968586;
            public const int flamingo = 2130968587;
            public const int fok = 2130968588;
            public const int geyik = 2130968589;
            public const int guvercin = 2130968590;
            public const int hindi = 2130968591;
            public const int horoz = 2130968592;
            public const int inek = 2130968593;
            public const int kanarya = 2130968594;
            public const int kanguru = 2130968595;
            public const int kaplan = 2130968596;
            public const int karga = 2130968597;
            public const int kartal = 2130968598;
            public const int kaz = 2130968599;
            public const int keci = 2130968600;
            public const int kedi = 2130968601;
            public const int kopek = 2130968602;
            public const int koyun = 2130968603;
            public const int kugu = 2130968604;
            public const int kurbaga = 2130968605;
            public const int kurt = 2130968606;
            public const int leylek = 2130968607;
            public const int marti = 2130968608;
            public const int maymun = 2130968609;
            public const int ordek = 2130968610;
            public const int panda = 2130968611;
            public const int papagan = 2130968612;
            public const int pelikan = 2130968613;
            public const int penguen = 2130968614;
            public const int serce = 2130968615;
            public const int sincap = 2130968616;
            public const int sivrisinek = 2130968617;
            public const int tavsan = 2130968618;
            public const int tavuk = 2130968619;
            public const int tavuskusu = 2130968620;
            public const int tilki = 2130968621;
            public const int yilan = 2130968622;
            public const int yunus = 2130968623;
            public const int zebra = 2130968624;
            public const int zurafa = 2130968625;
            
            static Raw() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Raw() {
            }
        }
        
        public class String {
            
            public const int ApplicationName = 2131034121;
            public const int ApplicationNameNoSubtitle = 2131034127;
            public const int ApplicationNameSubtitle = 2131034126;
            public const int ApplicationNameTitle = 2131034125;
            public const int accept = 2131034117;
            public const int animals = 2131034123;
            public const int applicationShortDescription = 2131034136;
            public const int auth_google_play_services_client_facebook_display_name = 2131034113;
            public const int auth_google_play_services_client_google_display_name = 2131034112;
            public const int common_google_play_services_unknown_issue = 2131034114;
            public const int create_calendar_message = 2131034120;
            public const int create_calendar_title = 2131034119;
            public const int decline = 2131034118;
            public const int developerEmail = 2131034139;
            public const int favorites = 2131034124;
            public const int language = 2131034122;
            public const int loading = 2131034128;
            public const int menuItemSendFeedback = 2131034137;
            public const int menuItemTellAFriend = 2131034134;
            public const int noFavorites = 2131034129;
            public const int repeatOff = 2131034133;
            public const int repeatOn = 2131034132;
            public const int sendFeedbackSubject = 2131034138;
            public const int shareSubject = 2131034135;
            public const int shuffle = 2131034130;
            public const int sorted = 2131034131;
            public const int store_picture_message = 2131034116;
            public const int store_picture_title = 2131034115;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
        
        public class Style {
            
            public const int MyActionBar = 2131165186;
            public const int Theme_Custom = 2131165185;
            public const int Theme_Custom_MyActionBar_SubtitleTextStyle = 2131165188;
            public const int Theme_Custom_MyActionBar_TitleTextStyle = 2131165187;
            public const int Theme_Custom_Splash = 2131165189;
            public const int Theme_IAPTheme = 2131165184;
            
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        public class Styleable {

            public static int[] AdsAttrs = new int[] {
                    2130771971,
                    2130771972,
                    2130771973};
            public const int AdsAttrs_adSize = 0;
            public const int AdsAttrs_adSizes = 1;
            public const int AdsAttrs_adUnitId = 2;
            public static int[] LoadingImageView = new int[] {
                    2130771968,
                    2130771969,
                    2130771970};
            public const int LoadingImageView_circleCrop = 2;
            public const int LoadingImageView_imageAspectRatio = 1;
            public const int LoadingImageView_imageAspectRatioAdjust = 0;
            
            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Styleable() {
            }
        }
    }
}
#pragma warning restore 1591
