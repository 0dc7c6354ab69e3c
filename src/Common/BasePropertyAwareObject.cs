/*
 * Base class for serializable objects that raise PropertyChanged and mark themselves dirty on
 * every notification. Property names come either from a string or from a lambda selecting a
 * property. Both routes end in the virtual OnPropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Lorsalix.App.Common
{
  [Serializable]
  public abstract class BasePropertyAwareObject : INotifyPropertyChanged
  {
    #region Data Members

    /// <summary>
    /// The handler is kept out of serialization, so subscribers are not serialized along with the
    /// object. After deserialization it is null until someone subscribes.
    /// </summary>
    [NonSerialized]
    private PropertyChangedEventHandler propertyChanged;

    private bool _IsDirty;

    #endregion

    #region Events

    public event PropertyChangedEventHandler PropertyChanged
    {
      add
      {
        this.propertyChanged += value;
      }
      remove
      {
        this.propertyChanged -= value;
      }
    }

    #endregion

    #region Properties

    public bool IsDirty
    {
      get
      {
        return this._IsDirty;
      }
      protected set
      {
        this._IsDirty = value;
      }
    }

    #endregion

    #region Functions

    protected void SendPropertyChanged(string propertyName)
    {
      OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
    }

    protected void SendPropertyChanged<T>(Expression<Func<T>> propertySelector)
    {
      if (propertySelector == null) throw new ArgumentNullException("propertySelector");

      // For () => this.Name the body is a MemberExpression and the name sent is "Name". A method
      // call or constant body throws. Field access also passes this check.
      var memberExpression = propertySelector.Body as MemberExpression;

      if (memberExpression == null)
      {
        throw new ArgumentException("Lambda must return a property.");
      }

      OnPropertyChanged(new PropertyChangedEventArgs(memberExpression.Member.Name));
    }

    protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
    {
      // The object is marked dirty even when no one listens. The flag stays set until a subclass
      // clears it through the protected setter.
      this._IsDirty = true;

      if (this.propertyChanged != null)
      {
        this.propertyChanged(this, e);
      }
    }

    #endregion
  }
}
