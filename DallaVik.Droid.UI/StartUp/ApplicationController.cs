/*
 * Runs once per app process, before any activity starts: after the base Application setup, it
 * registers the object maps and then builds the dependency container.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace DallaVik.Droid.UI.StartUp
{
    [MetaData("preloaded_fonts", Value = "@array/preloaded_fonts")]
    [Application(
        Debuggable = false
        )]
    public class ApplicationController : Application 
    {
        /// <summary>
        /// Xamarin.Android uses this constructor to wrap the existing Java-side application
        /// instance.
        /// </summary>
        protected ApplicationController(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void OnCreate()
        {
            base.OnCreate();
            AutoMapper.AutoMapperConfig.RegisterMaps();
            DependencyResolution.AndroidIoC.Initialize();
        }

    }
}
