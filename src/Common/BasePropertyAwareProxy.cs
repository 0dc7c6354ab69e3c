/*
 * Exposes the protected notification methods publicly, so outside code can raise PropertyChanged
 * on the object's behalf.
 */
namespace Lorsalix.App.Common
{
  public class BasePropertyAwareProxy : BasePropertyAwareObject
  {
    public void DelegatePropertyChanged(string propertyName)
    {
      SendPropertyChanged(propertyName);
    }

    public void DelegatePropertyChanged<T>(System.Linq.Expressions.Expression<System.Func<T>> propertySelector)
    {
      SendPropertyChanged(propertySelector);
    }
  }
}
