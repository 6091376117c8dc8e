// Stand-in for Android's content, resource, network and text types (not Android itself): they
// answer from the stand-in Phone and the app's files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Views;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string ConnectivityService = "connectivity";

        internal readonly Phone Phone = Phone.Current;

        public Resources Resources => new Resources(Phone);
        public string PackageName => Phone.PackageName;
        public Context ApplicationContext => Phone.Application;
        public AssetManager Assets => new AssetManager();

        public object GetSystemService(string name)
        {
            if (name == LayoutInflaterService)
            {
                return new LayoutInflater(this);
            }
            // Only the layout inflater and connectivity names give a service in this stub; any
            // other name gives null, where Android provides many more system services.
            return name == ConnectivityService ? new ConnectivityManager(Phone) : null;
        }

        public string GetText(int resId) => Resources.GetString(resId);

        public string GetString(int resId) => Resources.GetString(resId);

        public void StartActivity(Intent intent) => Phone.StartActivity(intent);

        /// <summary>
        /// The flags are ignored, so the service is created even without AutoCreate, unlike
        /// Android.
        /// </summary>
        public bool BindService(Intent service, IServiceConnection conn, Bind flags) => Phone.BindService(service, conn);

        public void UnbindService(IServiceConnection conn) => Phone.UnbindService(conn);
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        internal readonly Type Component;
        readonly string action;
        readonly Android.Net.Uri data;
        string type;
        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action, Android.Net.Uri uri = null)
        {
            this.action = action;
            data = uri;
        }

        public Intent PutExtra(string name, string value)
        {
            extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? value as string : null;

        public Intent SetType(string type)
        {
            this.type = type;
            return this;
        }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.extras[ExtraIntent] = target;
            chooser.extras[ExtraTitle] = title;
            return chooser;
        }

        public override string ToString()
        {
            return "{ act=" + action + (type == null ? "" : " typ=" + type) + (data == null ? "" : " dat=" + data)
                + string.Concat(extras.Select(extra => " " + extra.Key + "=" + extra.Value)) + " }";
        }
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public class ComponentName : Java.Lang.Object
    {
        /// <summary>
        /// Both arguments are dropped, unlike Android's ComponentName, which keeps the package and
        /// class names.
        /// </summary>
        public ComponentName(string pkg, string cls)
        {
        }
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 1
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        internal readonly Phone Phone;

        internal Resources(Phone phone)
        {
            Phone = phone;
        }

        /// <summary>0 when the package has no resource of that name and type.</summary>
        public int GetIdentifier(string name, string defType, string defPackage) => defPackage == Phone.PackageName ? Phone.Id(defType, name) : 0;

        public string GetString(int id) => Phone.Value("string", Phone.Name(id, "string"));

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }

    public class AssetManager
    {
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(Phone.Root, "Assets", fileName));
    }
}

namespace Android.Net
{
    /// <summary>Connected when the machine has a network interface that is up and not loopback.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        readonly Phone phone;

        internal ConnectivityManager(Phone phone)
        {
            this.phone = phone;
        }

        public NetworkInfo ActiveNetworkInfo
        {
            get
            {
                phone.Require("android.permission.ACCESS_NETWORK_STATE");
                return NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                    && n.NetworkInterfaceType != NetworkInterfaceType.Loopback) ? new NetworkInfo() : null;
            }
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        /// <summary>
        /// Always true in this stub; Android reports the network's actual state.
        /// </summary>
        public bool IsConnectedOrConnecting => true;
    }

    public class Uri : Java.Lang.Object
    {
        string text;

        public static Uri Parse(string uriString) => new Uri { text = uriString };

        public override string ToString() => text;
    }
}

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public static class Html
    {
        /// <summary>The text without its tags; a br tag becomes a line break.</summary>
        public static ISpanned FromHtml(string source) => new Spanned(Regex.Replace(Regex.Replace(source, "<br>", "\n"), "<[^>]*>", ""));

        class Spanned : Java.Lang.Object, ISpanned
        {
            readonly string text;

            public Spanned(string text)
            {
                this.text = text;
            }

            public override string ToString() => text;
        }
    }
}
