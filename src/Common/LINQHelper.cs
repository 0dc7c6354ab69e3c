/*
 * Returns the member name from a lambda such as () => item.Name, giving "Name". A null selector or
 * a body that is not a member access throws.
 */
using System;
using System.Linq.Expressions;

namespace Lorsalix.App.Common
{
  public class LINQHelper
  {
    public static string GetPropertyName<T>(Expression<Func<T>> propertySelector)
    {
      if (propertySelector == null) throw new ArgumentNullException("propertySelector");

      var memberExpression = propertySelector.Body as MemberExpression;

      if (memberExpression == null)
      {
        throw new ArgumentException("Lambda must return a property.");
      }

      return memberExpression.Member.Name;
    }
  }
}
