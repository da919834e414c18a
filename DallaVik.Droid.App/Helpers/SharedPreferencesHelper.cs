/*
 * Stores app settings in the context's default shared preferences, using each EPreferenceKey
 * member's name as the key string. Reads return a fixed default when a key is absent: an empty
 * string, zero or false. Every write goes through one editor created in the constructor and is
 * committed immediately, so a value set by one call is readable by the next.
 */
using Android.Content;
using Android.Preferences;
using DallaVik.Droid.App.Enums;
using DallaVik.Droid.App.Helpers.Interfaces;

namespace DallaVik.Droid.App.Helpers
{
    public class SharedPreferencesHelper : ISharedPreferencesHelper
    {
        private readonly ISharedPreferences _sharedPreferences;
        /// <summary>
        /// One editor is reused for all writes; each setter puts a value and commits it straight
        /// away.
        /// </summary>
        private readonly ISharedPreferencesEditor _sharedPreferencesEditor;

        public SharedPreferencesHelper(Context context)
        {
            _sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(context);
            _sharedPreferencesEditor = _sharedPreferences.Edit();
            // The editor is fresh here with no pending changes, so this apply writes nothing.
            _sharedPreferencesEditor.Apply();
        }

        public string GetString(EPreferenceKey key)
        {
            // A missing key yields an empty string, e.g. Username read before it was ever set.
            return _sharedPreferences.GetString(key.ToString(), "");
        }

        public void SetString(EPreferenceKey key, string v)
        {
            _sharedPreferencesEditor.PutString(key.ToString(), v);
            // Commit writes synchronously and returns whether it succeeded; that result is ignored
            // here.
            _sharedPreferencesEditor.Commit();
        }

        public long GetLong(EPreferenceKey key)
        {
            // A missing key reads as 0.
            return _sharedPreferences.GetLong(key.ToString(), 0);
        }

        public void SetLong(EPreferenceKey key, long v)
        {
            _sharedPreferencesEditor.PutLong(key.ToString(), v);
            _sharedPreferencesEditor.Commit();
        }

        public bool GetBool(EPreferenceKey key)
        {
            // A missing flag reads as false, so LoggedIn is false until it is set.
            return _sharedPreferences.GetBoolean(key.ToString(), false);
        }

        public void SetBool(EPreferenceKey key, bool v)
        {
            _sharedPreferencesEditor.PutBoolean(key.ToString(), v);
            _sharedPreferencesEditor.Commit();
        }
    }
}
