/*
 * Abstract base joining the WAF DataModel with IAppDataModel for the app's models.
 */
using System.Linq.Expressions;
using System.Waf.Applications;

namespace Lorsalix.App.UI.WPF.Common
{
    public abstract class AppDataModel : DataModel, IAppDataModel
    {
        protected AppDataModel() { }
    }
}
