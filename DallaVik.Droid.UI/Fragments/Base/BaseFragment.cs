/*
 * Gives subclasses a dictionary service for localized text and a lazily created Firebase Analytics
 * instance. The dictionary comes from the IoC container for subclasses whose constructors do not
 * pass one, or from the constructor argument otherwise.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using Firebase.Analytics;
using Unity;
using static Android.Views.ViewGroup;

namespace DallaVik.Droid.UI.Fragments.Base
{
    public class BaseFragment : Fragment
    {
        private FirebaseAnalytics _firebaseAnalytics;
        
        protected IDictionaryItemService Dictionary { get; set; }
        
        /// <summary>
        /// Created from the host activity on first read and reused afterwards, so it should first
        /// be read while the fragment is attached.
        /// </summary>
        protected FirebaseAnalytics FirebaseAnalyticsInstance
        {
            get
            {
                if (_firebaseAnalytics == null)
                {
                    _firebaseAnalytics = FirebaseAnalytics.GetInstance(Activity);
                }
                
                return _firebaseAnalytics;
            }
        }
        
        public BaseFragment()
        {
            Dictionary = IoC.Container.Resolve<IDictionaryItemService>();
        }
        
        public BaseFragment(IDictionaryItemService dictionary)
        {
            Dictionary = dictionary;
        }
    }
}
