/*
 * Abstract base for dashboard pages: it stores a display Name and passes the text dictionary
 * service on to BaseFragment.
 */
using DallaVik.Business.Interfaces;
using DallaVik.Droid.UI.Fragments.Base;

namespace DallaVik.Droid.UI.Fragments
{
    public abstract class DashboardFragment : BaseFragment
	{
		public string Name { get; set; }

		protected DashboardFragment(string name, IDictionaryItemService dictionaryService) : base(dictionaryService)
		{
			Name = name;
			Dictionary = dictionaryService;
		}
	}
}
