/*
 * Portrait is 1 and Landscape is 2, so no member equals the default zero value.
 */
namespace MibeTo.Application.Report
{
    public enum ReportOrientationType
    {
        Portrait = 1,
        Landscape = 2
    }
}
