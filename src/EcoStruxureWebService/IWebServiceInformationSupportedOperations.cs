/*
 * Holds the names of the operations a web service reports as supported.
 */
using System.Collections.Generic;

namespace Lorsalix.App.EcoStruxureWebService
{
    public interface IWebServiceInformationSupportedOperations
    {
        List<string> Operations { get; set; }
    }
}
