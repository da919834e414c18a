/*
 * Base for settings screens shown as a fragment under a title, using their own layout. Subclasses
 * can add a section icon and the current user's email under the title, hide that email again, or
 * go back to the dashboard.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using DallaVik.Business.DependencyResolution;
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Activities.Dashboard;
using Unity;

namespace DallaVik.Droid.UI.Activities.Base
{
    public abstract class BaseSettingsWithTitleFragmentActivity : BaseTitleFragmentActivity
    {
        protected override int LayoutResId => Resource.Layout.activity_settings_fragment_with_title;

        protected void SetUpTitleWithEmail(string title, int iconResId)
        {
            SetUpTitle(title);

            var icon = FindViewById<ImageView>(Resource.Id.iv_section_title_icon);
            if (icon != null)
            {
                icon.SetImageResource(iconResId);
                icon.Visibility = ViewStates.Visible;
            }

            var email = FindViewById<TextView>(Resource.Id.tv_email);
            if (email != null)
            {
                // The email comes from the user service's current user. With no user, the text is
                // set to null.
                email.Text = IoC.Container.Resolve<IUserService>().GetCurrentUser()?.EmailAddress;
                email.Visibility = ViewStates.Visible;
            }
        }

        protected void HideEmailTextView()
        {
            var email = FindViewById<TextView>(Resource.Id.tv_email);
            if (email != null)
            {
                // Gone rather than invisible, so the view takes no space.
                email.Visibility = ViewStates.Gone;
            }
        }

        protected void GoBackToDashboard()
        {
            var intent = new Intent(this, typeof(DashboardActivity));
            // ClearTop with SingleTop reuses a dashboard already on the stack and drops the
            // activities above it. Finish then also closes this screen.
            intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            StartActivity(intent);
            Finish();
        }
    }
}
