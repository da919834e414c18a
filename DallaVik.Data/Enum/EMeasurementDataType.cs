/*
 * Kinds of measurement value: whole number, decimal or percentage.
 */
namespace DallaVik.Data.Enum
{
    public enum EMeasurementDataType
    {
        Integer,
        Decimal,
        Percentage
    }
}
