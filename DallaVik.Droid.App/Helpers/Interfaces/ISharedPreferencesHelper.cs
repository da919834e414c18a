/*
 * Contract for reading and writing string, long and bool settings keyed by EPreferenceKey values,
 * so callers never handle raw key strings themselves.
 */
using DallaVik.Droid.App.Enums;

namespace DallaVik.Droid.App.Helpers.Interfaces
{
    public interface ISharedPreferencesHelper
    {
        // Strings
        string GetString(EPreferenceKey key);
        void SetString(EPreferenceKey key, string value);

        // Long
        long GetLong(EPreferenceKey key);
        void SetLong(EPreferenceKey key, long value);

        // Bool
        bool GetBool(EPreferenceKey key);
        void SetBool(EPreferenceKey key, bool value);
    }
}
