// Stand-in for Android's app, OS and Java types (not Android itself): activities and services
// run on the stand-in Phone.
using System;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        /// <summary>
        /// Empty in this stub; in Xamarin.Android, Dispose releases the object's Java peer.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public interface ICharSequence
    {
    }
}

namespace Java.IO
{
    public interface ISerializable
    {
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    public enum WakeLockFlags
    {
        Partial = 1
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
    }

    public enum StartCommandResult
    {
        Sticky = 1
    }

    [Flags]
    public enum StartCommandFlags
    {
    }

    public class Application : Context
    {
    }

    public class Activity : Context
    {
        internal View Content;

        public Intent Intent { get; set; }
        public string Title { get; set; }
        public Java.Lang.ICharSequence TitleFormatted { set => Title = value.ToString(); }
        public ScreenOrientation RequestedOrientation { get; set; }
        public IWindowManager WindowManager => new Display();
        public MenuInflater MenuInflater => new MenuInflater(this);

        public void SetContentView(int layoutResID) => Content = new LayoutInflater(this).Inflate(layoutResID, null);

        public T FindViewById<T>(int id) where T : View => Content?.FindViewById<T>(id);

        /// <summary>From another thread the action is posted to the phone's main queue.</summary>
        public void RunOnUiThread(Action action)
        {
            if (Thread.CurrentThread == Phone.MainThread)
            {
                action();
            }
            else
            {
                Phone.Post(action);
            }
        }

        /// <summary>
        /// Empty and unchecked here; Android throws SuperNotCalledException when an override of
        /// onCreate does not call the base.
        /// </summary>
        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        protected internal virtual void OnDestroy()
        {
        }

        /// <summary>
        /// Returns false in this stub, whereas Android's Activity returns true by default so the
        /// menu is shown.
        /// </summary>
        public virtual bool OnCreateOptionsMenu(IMenu menu) => false;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
    }

    public abstract class Service : Context
    {
        public abstract IBinder OnBind(Intent intent);

        public virtual bool OnUnbind(Intent intent) => false;

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public virtual void OnCreate()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }
}

namespace Android.Views
{
    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    /// <summary>A phone of 1080x1920 px at density 3.0.</summary>
    public class Display : IWindowManager
    {
        public Display DefaultDisplay => this;

        public void GetMetrics(DisplayMetrics outMetrics)
        {
            outMetrics.WidthPixels = 1080;
            outMetrics.HeightPixels = 1920;
            outMetrics.Density = 3.0f;
        }
    }
}

namespace Android.Util
{
    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
    }
}
