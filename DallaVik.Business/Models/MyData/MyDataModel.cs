/*
 * Pairs a measurement definition with the list of its readings.
 */
using System.Collections.Generic;

namespace DallaVik.Business.Models.MyData
{
    public class MyDataModel
    {
        public MeasurementModel Measurement { get; set; }
        public List<MeasurementDataModel> DataPoints { get; set; }
    }
}
