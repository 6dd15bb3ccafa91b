/*
 * Lets subclasses raise a property change from a lambda such as () => Name, instead of a string.
 */
using System.Linq.Expressions;

namespace QuateRen.PelraNex.Mobile.Common.Entities
{
  public class ObservableObject : BindableBase
  {
    protected void NotifyPropertyChanged<T>(Expression<Func<T>> property)
    {
      NotifyPropertyChanged(((MemberExpression)property.Body).Member.Name);
    }
  }
}
