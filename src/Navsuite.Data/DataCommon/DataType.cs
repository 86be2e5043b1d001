/*
 * Lists the kinds of data that migrations handle; only global data is defined.
 */
namespace Torrimex.Navsuite.DataCommon
{
    public enum DataType
    {
        GlobalData
    }
}
