/*
 * Base class for entities that report per-property validation errors to data-binding code through
 * IDataErrorInfo and INotifyPropertyChanged. The indexer looks up the named property by
 * reflection, runs each of its ValidationAttributes against the current value, and returns a
 * failure message or null. Every lookup also raises a change notification for "Errors". The
 * expression overload of RaisePropertyChanged resolves a property name from a lambda and passes it
 * to the string overload, which fires PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;

namespace MIMENIX.Database.EntityFramework
{
    // ReSharper disable once InconsistentNaming
    [DataContract(Namespace = "http://schemas.vendor.example/")]
    public abstract class ValidatableEntity : IDataErrorInfo, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The object-level error is always empty, so only the per-column messages from the indexer
        /// are reported.
        /// </summary>
        [NotMapped]
        public string Error => string.Empty;

        #region IDataErrorInfo implementation

        [NotMapped]
        public string this[string p_strColumnName]
        {
            get
            {
                // p_strColumnName must name a public property of the runtime type; attributes
                // inherited from base members are included below.
                PropertyInfo property = GetType().GetProperty(p_strColumnName);

                var results = property.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>();
                string strText = null;

                // Every attribute is run; when several fail, the message from the last failing one
                // is returned.
                foreach (var validationAttribute in results)
                {
                    try
                    {
                        validationAttribute.Validate(property.GetValue(this, null), p_strColumnName);
                    }
                    catch (ValidationException oException)
                    {
                        strText = oException.Message;
                    }
                }

                RaisePropertyChanged("Errors");
                return strText;
            }
        }

        #endregion IDataErrorInfo implementation

        protected void RaisePropertyChanged(string p_oPropertyName)
        {
            // Copying the delegate to a local keeps the null check and the call on the same value
            // if a subscriber detaches in between.
            PropertyChangedEventHandler oHandler = PropertyChanged;
            if (oHandler != null)
                oHandler(this, new PropertyChangedEventArgs(p_oPropertyName));
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> p_oPropertyExpression)
        {
            string strPropertyName = GetPropertyName(p_oPropertyExpression);
            RaisePropertyChanged(strPropertyName);
        }

        private static string GetPropertyName<T>(Expression<Func<T>> p_oPropertyExpression)
        {
            if (p_oPropertyExpression == null)
            {
                throw new ArgumentNullException();
            }

            // Only a member-access body such as () => Name is accepted; a field passes this check
            // but fails the PropertyInfo check below.
            MemberExpression oMemberExpression = p_oPropertyExpression.Body as MemberExpression;
            if (oMemberExpression == null)
            {
                throw new ArgumentException("Invalid argument");
            }

            PropertyInfo propertyInfo = oMemberExpression.Member as PropertyInfo;
            if (propertyInfo == null)
            {
                throw new ArgumentException("Argument is not a property");
            }

            return propertyInfo.Name;
        }
    }
}
