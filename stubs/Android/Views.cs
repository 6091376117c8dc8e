// Stand-in for Android's views, widgets and graphics (not Android itself): layouts are inflated
// from the app's .axml files and the views draw themselves as lines of text.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public class View : Java.Lang.Object
    {
        internal readonly Phone Phone;
        internal string Background;
        internal Color BackgroundColor;

        public View(Context context)
        {
            Phone = context.Phone;
        }

        public int Id { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public ViewStates Visibility { get; set; }
        public event EventHandler Click;
        public bool HasOnClickListeners => Click != null;

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return HasOnClickListeners;
        }

        public void SetBackgroundColor(Color color) => BackgroundColor = color;

        public void SetBackgroundResource(int resid) => Background = Phone.Drawable(resid);

        public T FindViewById<T>(int id) where T : View => All().OfType<T>().FirstOrDefault(v => v.Id == id);

        internal virtual IEnumerable<View> All() => new[] { this };

        /// <summary>Reads the attributes of the view's element in a layout file.</summary>
        internal virtual void Inflate(XElement element)
        {
            Id = Attribute(element, "id") is string id ? Phone.Id("id", id) : 0;
            Background = Attribute(element, "background");
            Visibility = Attribute(element, "visibility") == "gone" ? ViewStates.Gone
                : Attribute(element, "visibility") == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
        }

        protected string Attribute(XElement element, string name)
        {
            return Phone.Resolve(element.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value);
        }

        /// <summary>What the screen shows of this view, or null for nothing.</summary>
        internal virtual string Describe() => null;

        internal virtual void Draw(List<string> lines)
        {
            if (Visibility == ViewStates.Visible && Describe() != null)
            {
                lines.Add((Id != 0 ? Phone.Name(Id, "id") : GetType().Name) + ": " + Describe());
            }
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public void AddView(View child) => Children.Add(child);

        internal override IEnumerable<View> All() => base.All().Concat(Children.SelectMany(c => c.All()));

        internal override void Draw(List<string> lines)
        {
            if (Visibility == ViewStates.Visible)
            {
                Children.ForEach(c => c.Draw(lines));
            }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;

        internal LayoutInflater(Context context)
        {
            this.context = context;
        }

        /// <summary>Element names give the view classes; children go into their ViewGroup.</summary>
        public View Inflate(int resource, ViewGroup root)
        {
            // Given a root, the view is added to it but the inflated view is returned, unlike
            // Android, whose Inflate(resource, root) attaches the view to root and returns root
            // itself.
            var view = Build(XDocument.Load(context.Phone.File("layout", context.Phone.Name(resource, "layout"), ".axml")).Root);
            root?.AddView(view);
            return view;
        }

        View Build(XElement element)
        {
            // Element names are matched by bare name to View classes in this assembly, and a miss
            // throws InvalidOperationException; Android reads bare names as android.widget or
            // android.view classes, takes full class names otherwise, and throws InflateException.
            var type = typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.Name == element.Name.LocalName && typeof(View).IsAssignableFrom(t))
                ?? throw new InvalidOperationException("Error inflating class " + element.Name.LocalName);
            var view = (View)Activator.CreateInstance(type, context);
            view.Inflate(element);
            foreach (var child in element.Elements())
            {
                ((ViewGroup)view).AddView(Build(child));
            }
            return view;
        }
    }

    public interface IMenu
    {
    }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    class Menu : IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();
    }

    class MenuItem : IMenuItem
    {
        public int ItemId { get; set; }
        public string Title { get; set; }
    }

    public class MenuInflater
    {
        readonly Context context;

        internal MenuInflater(Context context)
        {
            this.context = context;
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            var phone = context.Phone;
            foreach (var item in XDocument.Load(phone.File("menu", phone.Name(menuRes, "menu"), ".xml")).Root.Elements())
            {
                string Read(string name) => phone.Resolve(item.Attributes().First(a => a.Name.LocalName == name).Value);
                ((Menu)menu).Items.Add(new MenuItem { ItemId = phone.Id("id", Read("id")), Title = Read("title") });
            }
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        internal Color TextColor;

        public TextView(Context context) : base(context)
        {
        }

        public string Text { get; set; }

        public void SetText(string text, BufferType type) => Text = text;

        public void SetTextColor(Color color) => TextColor = color;

        internal override void Inflate(XElement element)
        {
            base.Inflate(element);
            Text = Attribute(element, "text");
        }

        internal override string Describe() => string.IsNullOrEmpty(Text) ? null : Text;

        public enum BufferType
        {
            Normal
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class ImageView : View
    {
        internal string Image;

        public ImageView(Context context) : base(context)
        {
        }

        public void SetImageBitmap(Bitmap bm) => Image = bm?.Name;

        public void SetImageResource(int resId) => Image = Phone.Drawable(resId);

        internal override void Inflate(XElement element)
        {
            base.Inflate(element);
            Image = Attribute(element, "src");
        }

        internal override string Describe() => Image == null && Background == null ? null : string.Join(" ", new[] { Image, Background }.Where(s => s != null));
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context)
        {
        }

        public class ItemClickEventArgs : EventArgs
        {
            public View View { get; set; }
            public int Position { get; set; }
            public long Id { get; set; }
        }
    }

    /// <summary>Its children are the rows, all of them drawn; each layout hands a row back to the adapter for reuse.</summary>
    public class ListView : AdapterView
    {
        BaseAdapter adapter;

        public ListView(Context context) : base(context)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public BaseAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                // A null adapter throws here, while Android's ListView accepts null and then shows
                // no rows.
                adapter.List = this;
                Layout();
            }
        }

        internal void Layout()
        {
            var rows = Enumerable.Range(0, adapter.Count).Select(i => adapter.GetView(i, i < Children.Count ? Children[i] : null, this)).ToList();
            Children.Clear();
            Children.AddRange(rows);
        }

        public bool PerformItemClick(View view, int position, long id)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs { View = view, Position = position, Id = id });
            return ItemClick != null;
        }

        internal override void Draw(List<string> lines)
        {
            for (int i = 0; Visibility == ViewStates.Visible && i < Children.Count; i++)
            {
                var row = new List<string>();
                Children[i].Draw(row);
                lines.Add("row " + i + ": " + string.Join(", ", row));
            }
        }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        internal ListView List;

        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        /// <summary>
        /// Rows are rebuilt at once, while on Android the list only requests a layout and asks the
        /// adapter for rows on its next layout pass.
        /// </summary>
        public void NotifyDataSetChanged() => List?.Layout();
    }

    public class SeekBar : View
    {
        int progress;

        public SeekBar(Context context) : base(context)
        {
        }

        /// <summary>
        /// Lowering Max leaves a higher Progress as it is, unlike Android, where setting the
        /// maximum pulls the progress down to it.
        /// </summary>
        public int Max { get; set; } = 100;

        public int Progress
        {
            get => progress;
            set => Change(value, false);
        }

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        internal void Change(int value, bool fromUser)
        {
            value = Math.Clamp(value, 0, Max);
            if (value != progress)
            {
                progress = value;
                ProgressChanged?.Invoke(this, new ProgressChangedEventArgs { Progress = value, FromUser = fromUser });
            }
        }

        internal override string Describe() => progress + "/" + Max;

        public class ProgressChangedEventArgs : EventArgs
        {
            public int Progress { get; set; }
            public bool FromUser { get; set; }
        }
    }

    public enum ToastLength
    {
        Short
    }

    /// <summary>Show prints the text.</summary>
    public class Toast
    {
        Context context;
        string text;

        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast { context = context, text = context.GetString(resId) };

        public void Show() => context.Phone.Print("Toast: " + text);
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly uint argb;

        public Color(uint argb)
        {
            this.argb = argb;
        }

        public static Color DarkRed => new Color(0xFF8B0000);
        public static Color SteelBlue => new Color(0xFF4682B4);
        public static Color Transparent => new Color(0);

        public static Color ParseColor(string colorString)
        {
            // Only hex forms are read, with alpha FF added when the string has seven characters,
            // as in #4682B4; Android's parseColor also accepts names such as red and throws
            // IllegalArgumentException on bad input, not a format error.
            return new Color(Convert.ToUInt32(colorString.TrimStart('#'), 16) | (colorString.Length == 7 ? 0xFF000000 : 0));
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        internal readonly string Name;

        internal Bitmap(string name, int width, int height)
        {
            Name = name;
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }
    }

    /// <summary>Reads a drawable's PNG size from its header; the decode completes at once.</summary>
    public static class BitmapFactory
    {
        public class Options
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        /// <summary>Null when the drawable cannot be read, as on Android.</summary>
        public static Task<Bitmap> DecodeResourceAsync(Resources res, int id, Options opts)
        {
            var header = new byte[24];
            string name;
            try
            {
                name = res.Phone.Name(id, "drawable");
                using (var file = File.OpenRead(res.Phone.File("drawable", name, ".png")))
                {
                    file.ReadExactly(header);
                }
            }
            catch (Resources.NotFoundException)
            {
                return Task.FromResult<Bitmap>(null);
            }
            // The IHDR chunk holds the width and the height, big-endian, at bytes 16 and 20.
            int sample = Math.Max(1, opts.InJustDecodeBounds ? 1 : opts.InSampleSize);
            // The sample size divides as given, so 3 gives a third; Android rounds it down to a
            // power of two, so 3 would halve the size there.
            opts.OutWidth = BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)) / sample;
            opts.OutHeight = BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20)) / sample;
            return Task.FromResult(opts.InJustDecodeBounds ? null : new Bitmap(name, opts.OutWidth, opts.OutHeight));
        }
    }
}
