using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using DallaVik.Business.Constants;
using DallaVik.Business.Interfaces;
using DallaVik.Business.Models.MyData;
using DallaVik.Data.Enum;
using DallaVik.Droid.UI.Activities.Base;
using DallaVik.Droid.UI.Adapters.ChartSettings;
using DallaVik.Droid.UI.Adapters.MyData;
using DallaVik.Droid.UI.Fragments.Base;
using DallaVik.Droid.UI.Helpers;

namespace DallaVik.Droid.UI.Fragments.MyData
{
    public class MyDataListViewFragment : BaseFragment
    {
        private MyDataListAdapter _adapter;

        private List<MeasurementDataModel> _measurementData = new List<MeasurementDataModel>();

        private readonly IMeasurementService _measurementService;
        private readonly int _measurementGroupId;
        private readonly int _measurementId;

        public MyDataListViewFragment(IMeasurementService measurementService , List<MeasurementDataModel> measurementData ,int measurementGroupId , int measurementId)
        {
            _measurementData = measurementData;
            _measurementData = new ListAdapterHelper<MeasurementDataModel>().AddHeadingsToList(_measurementData);

            _measurementService = measurementService;
            _measurementGroupId = measurementGroupId;
            _measurementId = measurementId;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.my_data_list_fragment, container, false);

            var recyclerview = view.FindViewById<RecyclerView>(Resource.Id.recyclerView);

            _adapter = new MyDataListAdapter(Activity,
                GetQuestionnaireType(),
                Dictionary,
                _measurementService,
                _measurementGroupId,
                _measurementData.ToList());

            var layoutManager = new LinearLayoutManager(Activity);

            recyclerview.SetLayoutManager(layoutManager);

            recyclerview.SetAdapter(_adapter);

            if(IsDeleteEnabled())
            { 
                var swipeHandler = new SwipeToDeleteCallback(Activity, ShowDeleteDialog, _adapter);

                var itemTouchHelper = new ItemTouchHelper(swipeHandler);

                itemTouchHelper.AttachToRecyclerView(recyclerview);
            }

            return view;
        }

        public void UpdateData(List<MeasurementDataModel> measurementData)
        {
            _measurementData = measurementData.OrderByDescending(a => a.Date).ToList();

            _measurementData = new ListAdapterHelper<MeasurementDataModel>().AddHeadingsToList(_measurementData);

            _adapter.Refresh(_measurementData);
        }

        private void ShowDeleteDialog(int pos , int id)
        {
            var title = Dictionary.Get("MeasurementDeleteDialogTitle");
            var instructions = Dictionary.Get("MeasurementDeleteDialogInstruction");

            var continueString = Dictionary.Get("ExternalModalLinkContinueButtonText");

            var cancelString = Dictionary.Get("ExternalModalLinkCancelButtonText");

            ((BaseActivity)Activity).AlertDialog(title, instructions, cancelString, continueString, () => _adapter.Reset(pos),
                ()=> _adapter.DeleteData(pos,id ));
        }

        private bool IsDeleteEnabled()
        {
            return !IsQuestionnaire();
        }

        private bool IsQuestionnaire()
        {
            return _measurementId == Constants.QolMeasurementId || _measurementId == Constants.HlqMeasurementId;
        }

        private EQuestionnaireType? GetQuestionnaireType()
        {
            if (_measurementId == Constants.QolMeasurementId)
                return EQuestionnaireType.Qol;
            if (_measurementId == Constants.HlqMeasurementId)
                return EQuestionnaireType.Hlq;

            return null;
        }
    }
}
