/// <summary>
/// Holds version strings for the Fody and Realm weaver tools as internal constants.
/// </summary>
internal class ProcessedByFody
{
    internal const string FodyVersion = "2.4.6.0";
    internal const string RealmWeaver = "2.2.0.0";
}
