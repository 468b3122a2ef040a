/*
 * Holds three booleans you can set, for printing location, provider and image.
 */
namespace MibeTo.Application
{
    public interface IWineReportParameters
    {
        bool PrintLocation { get;set;}
        bool PrintProvider { get; set; }
        bool PrintImage { get; set; }
    }
}
