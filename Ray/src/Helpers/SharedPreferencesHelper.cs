/*
 * Reads and writes the private "Ray" preferences file, storing bools as booleans and every other
 * value as its ToString text.
 */
using Android.Content;

namespace Ray.Helpers
{
    public class SharedPreferencesHelper
    {
        private readonly ISharedPreferences preferences;

        public SharedPreferencesHelper(Context context)
        {
            preferences = context.GetSharedPreferences("Ray", FileCreationMode.Private);
        }

        public T GetKey<T>(string key)
        {
            // A missing bool reads as false; any other T is cast from the stored string, so T must
            // be string or a type a string is assignable to, and a missing key gives null.
            if (typeof(T) == typeof(bool))
                return (T)(object)preferences.GetBoolean(key, false);

            return (T)(object)preferences.GetString(key, null);
        }

        public void SaveKey<T>(string key, T value)
        {
            var editor = preferences.Edit();

            if (value is bool boolValue)
                editor.PutBoolean(key, boolValue);
            else
                editor.PutString(key, value?.ToString());

            editor.Apply();
        }

        public void RemoveKey(string key)
        {
            preferences.Edit().Remove(key).Apply();
        }
    }
}
