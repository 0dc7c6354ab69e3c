/*
 * Holds a web service version: the major part is an integer, the minor part a string, plus the
 * namespace in use.
 */
namespace Lorsalix.App.EcoStruxureWebService
{
    public interface IWebServiceInformationVersion
    {
        int MajorVersion { get; set; }

        string MinorVersion { get; set; }

        string UsedNamespace { get; set; }
    }
}
