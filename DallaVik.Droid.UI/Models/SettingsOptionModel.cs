/*
 * Describes one settings row: the intent to start, the dictionary key for its title and its icon
 * resource.
 */
using Android.Content;

namespace DallaVik.Droid.UI.Models
{
	public class SettingsOptionModel
	{
		public Intent Intent { get; set; }
		public string TitleDictionaryKey { get; set; }
		public int IconResId { get; set; }
	}
}
