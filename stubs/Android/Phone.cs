// Stand-in for an Android phone, not Android itself: it runs an app's activities, services,
// resources and main queue in this process, takes typed commands and draws the screen as text.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Gms.Ads;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android
{
    public class Phone
    {
        internal static readonly string Root = AppContext.BaseDirectory;
        internal static Phone Current;
        public readonly string Language, PackageName;
        /// <summary>What the phone printed beside the screen: toasts and intents for other apps.</summary>
        public readonly List<string> Events = new List<string>();
        public readonly List<Activity> BackStack = new List<Activity>();
        internal readonly Thread MainThread = Thread.CurrentThread;
        internal readonly Application Application;
        internal InterstitialAd Ad;
        readonly Assembly app;
        readonly Type resource;
        readonly XElement manifest;
        readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();
        readonly Dictionary<IServiceConnection, (Service, Intent)> services = new Dictionary<IServiceConnection, (Service, Intent)>();
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        readonly Dictionary<int, string> names = new Dictionary<int, string>();

        /// <summary>
        /// The language comes from LANG unless given; the app's private files (its Personal folder)
        /// live in dataDirectory, by default data/ beside the program.
        /// </summary>
        public Phone(Assembly app, string language = null, string dataDirectory = null)
        {
            Current = this;
            this.app = app;
            Language = language ?? (Environment.GetEnvironmentVariable("LANG") ?? "en").Split('_', '.')[0];
            dataDirectory = dataDirectory ?? Path.Combine(Root, "data");
            Environment.SetEnvironmentVariable("HOME", dataDirectory);
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
            resource = app.GetTypes().First(t => t.Name == "Resource");
            foreach (var type in resource.GetNestedTypes().Where(t => t.Name != "Styleable"))
            {
                foreach (var field in type.GetFields().Where(f => f.IsLiteral))
                {
                    names[(int)field.GetValue(null)] = type.Name.ToLowerInvariant() + "/" + field.Name;
                }
            }
            foreach (var folder in new[] { "values", "values-" + Language }.Select(f => Path.Combine(Root, "Resources", f)).Where(Directory.Exists))
            {
                foreach (var element in Directory.GetFiles(folder, "*.xml").SelectMany(f => XDocument.Load(f).Root.Elements()))
                {
                    values[element.Name.LocalName + "/" + (string)element.Attribute("name")] = element.Value;
                }
            }
            manifest = XDocument.Load(Path.Combine(Root, "Properties", "AndroidManifest.xml")).Root;
            PackageName = (string)manifest.Attribute("package");
            Application = new Application();
        }

        public Activity Top => BackStack.LastOrDefault();

        // Resources: ids and names from the app's Resource class, values and files from Resources/.
        internal int Id(string type, string name)
        {
            var field = resource.GetNestedType(char.ToUpperInvariant(type[0]) + type.Substring(1))?.GetField(name.Replace('.', '_'));
            return field == null ? 0 : (int)field.GetValue(null);
        }

        internal string Name(int id, string type)
        {
            return names.TryGetValue(id, out var name) && name.StartsWith(type + "/") ? name.Substring(type.Length + 1)
                : throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x") + " is no " + type);
        }

        internal string Value(string type, string name)
        {
            return values.TryGetValue(type + "/" + name, out var value) ? value : throw new Resources.NotFoundException(type + "/" + name);
        }

        internal string File(string folder, string name, string extension)
        {
            var path = Path.Combine(Root, "Resources", folder, name + extension);
            return System.IO.File.Exists(path) ? path : throw new Resources.NotFoundException(folder + "/" + name + extension);
        }

        /// <summary>The name of the drawable with this id, once its picture is found.</summary>
        internal string Drawable(int id)
        {
            var name = Name(id, "drawable");
            File("drawable", name, ".png");
            return name;
        }

        /// <summary>
        /// "@string/x" gives the string; "@drawable/x", "@style/x", "@+id/x" and the like give the
        /// name once the resource is found. Anything else is plain text.
        /// </summary>
        internal string Resolve(string value)
        {
            if (value == null || !value.StartsWith("@"))
            {
                return value;
            }
            var parts = value.TrimStart('@', '+').Split('/');
            if (Id(parts[0], parts[1]) == 0)
            {
                throw new Resources.NotFoundException(value);
            }
            if (parts[0] == "string")
            {
                return Value("string", parts[1]);
            }
            if (parts[0] == "drawable")
            {
                File("drawable", parts[1], ".png");
            }
            if (parts[0] == "style")
            {
                Value("style", parts[1]);
            }
            return parts[1];
        }

        internal void Require(string permission)
        {
            if (!manifest.Elements("uses-permission").Any(e => e.Attributes().Any(a => a.Name.LocalName == "name" && a.Value == permission)))
            {
                // Android signals a missing permission with a SecurityException; this stub throws
                // UnauthorizedAccessException instead.
                throw new UnauthorizedAccessException("Permission denial: the manifest lacks " + permission);
            }
        }

        // The main queue: work posted from other threads runs here, on the phone's thread.
        internal void Post(Action action) => queue.Enqueue(action);

        public void RunQueue()
        {
            while (queue.TryDequeue(out var action))
            {
                action();
            }
        }

        internal void Print(string text) => Events.Add(text);

        // Activities and services
        public void Launch()
        {
            StartActivity(new Intent(Application, app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)));
        }

        internal void StartActivity(Intent intent)
        {
            if (intent.Component == null)
            {
                // An intent for another app is only printed; Android would hand it to a matching
                // app and throw ActivityNotFoundException when none exists.
                Print("Intent for another app: " + intent);
                return;
            }
            var attribute = intent.Component.GetCustomAttribute<ActivityAttribute>()
                ?? throw new InvalidOperationException("Unable to find explicit activity class " + intent.Component + "; it is not declared as an activity");
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            activity.Title = Resolve(attribute.Label);
            Resolve(attribute.Icon);
            Resolve(attribute.Theme);
            Top?.OnPause();
            BackStack.Add(activity);
            // The new activity is created and resumed before StartActivity returns, always with a
            // null bundle and with no OnStart call, unlike Android, which starts it after the
            // caller's code has returned.
            activity.OnCreate(null);
            activity.OnResume();
        }

        internal void Finish(Activity activity)
        {
            bool top = activity == Top;
            // Finishing runs OnPause then OnDestroy with no OnStop between them, where Android
            // calls onStop too.
            activity.OnPause();
            activity.OnDestroy();
            BackStack.Remove(activity);
            if (top)
            {
                Top?.OnResume();
            }
        }

        /// <summary>Closes the full-screen ad if one is open, else finishes the top activity.</summary>
        public void Back()
        {
            if (Ad != null)
            {
                var ad = Ad;
                Ad = null;
                ad.AdListener?.OnAdClosed();
            }
            else if (Top != null)
            {
                Finish(Top);
            }
        }

        internal bool BindService(Intent intent, IServiceConnection connection)
        {
            if (intent.Component?.GetCustomAttribute<ServiceAttribute>() == null)
            {
                return false;
            }
            // Each binding creates and starts a new service object, whereas Android shares one
            // running service among all bindings to it.
            var service = (Service)Activator.CreateInstance(intent.Component);
            service.OnCreate();
            services[connection] = (service, intent);
            // The connection hears of the service before BindService returns; Android reports it
            // later on the main thread.
            connection.OnServiceConnected(new ComponentName(PackageName, intent.Component.FullName), service.OnBind(intent));
            return true;
        }

        internal void UnbindService(IServiceConnection connection)
        {
            var (service, intent) = services.TryGetValue(connection, out var bound) ? bound : throw new ArgumentException("Service not registered");
            services.Remove(connection);
            service.OnUnbind(intent);
            // The service is destroyed on every unbind; Android destroys a bound service only once
            // its last binding is gone and it was not also started.
            service.OnDestroy();
        }

        // Commands
        public const string Help = "Commands: tap <id-name> [row], item <row>, menu <id-name>, seek <percent>, back, show, quit";

        /// <summary>
        /// Runs one typed command and the main queue, and gives what was printed and then the screen.
        /// A mistake in the command is printed and changes nothing.
        /// </summary>
        public string Do(string command)
        {
            int printed = Events.Count;
            RunQueue();
            Action action = null;
            try
            {
                action = Parse(command.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                Print(e.Message);
            }
            action?.Invoke();
            RunQueue();
            return string.Join("\n", Events.Skip(printed).Append(Screen()));
        }

        Action Parse(string[] words)
        {
            if (Ad != null && words[0] != "back" && words[0] != "show")
            {
                throw new ArgumentException("A full-screen ad covers the screen; back closes it.");
            }
            switch (words[0])
            {
                case "tap":
                    int id = IdOf(words[1]);
                    var root = words.Length > 2 ? Row(words[2]) : Content();
                    var view = root.FindViewById<View>(id) ?? throw new ArgumentException("No view " + words[1] + " here.");
                    return () => view.PerformClick();
                case "item":
                    var list = Find<ListView>();
                    var row = Row(words[1]);
                    int position = list.Children.IndexOf(row);
                    return () => list.PerformItemClick(row, position, position);
                case "menu":
                    id = IdOf(words[1]);
                    var activity = Top ?? throw new ArgumentException("The app is closed.");
                    return () => OpenMenu(activity, id);
                case "seek":
                    var bar = Find<SeekBar>();
                    int percent = int.Parse(words[1]);
                    return () => bar.Change(percent * bar.Max / 100, true);
                case "back":
                    return Back;
                case "show":
                    return null;
            }
            throw new ArgumentException(Help);
        }

        int IdOf(string name) => Id("id", name) is int id && id != 0 ? id : throw new ArgumentException("No id " + name + ".");

        View Content() => Top?.Content ?? throw new ArgumentException("The app is closed.");

        T Find<T>() where T : View => Content().All().OfType<T>().FirstOrDefault() ?? throw new ArgumentException("No " + typeof(T).Name + " here.");

        View Row(string row)
        {
            var rows = Find<ListView>().Children;
            int index = int.Parse(row);
            return index >= 0 && index < rows.Count ? rows[index] : throw new ArgumentException("No row " + row + "; rows 0 to " + (rows.Count - 1) + ".");
        }

        void OpenMenu(Activity activity, int id)
        {
            var menu = new Menu();
            activity.OnCreateOptionsMenu(menu);
            var item = menu.Items.Find(i => i.ItemId == id);
            if (item == null)
            {
                Print("The menu has no " + Name(id, "id") + ".");
            }
            else
            {
                activity.OnOptionsItemSelected(item);
            }
        }

        /// <summary>The title, then each visible view in layout order with its id name and content.</summary>
        public string Screen()
        {
            if (Ad != null)
            {
                return "[full-screen ad " + Ad.AdUnitId + "; back closes it]";
            }
            if (Top == null)
            {
                return "[home screen]";
            }
            var lines = new List<string>();
            Top.Content?.Draw(lines);
            return "== " + Top.Title?.Replace("\n", " / ") + " ==" + string.Concat(lines.Select(l => "\n  " + l));
        }
    }
}
