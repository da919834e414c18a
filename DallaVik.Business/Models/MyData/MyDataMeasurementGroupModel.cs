/*
 * Bundles a group, its per-measurement data lists and one measurement; the chart builder puts the
 * same measurement object in all three.
 */
using System.Collections.Generic;

namespace DallaVik.Business.Models.MyData
{
    public class MyDataMeasurementGroupModel
    {
        public MeasurementGroupModel MeasurementGroup { get; set; }
        public List<MyDataModel> Measurements { get; set; }
        public MeasurementModel Measurement { get; set; }
    }
}
