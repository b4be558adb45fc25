/*
 * Validation and change-notification base for models that uses DataAnnotations attributes to check
 * property values and keeps the messages per property in Errors. A property validates through
 * Validation, which gets messages from GetValidationMessage and stores them via UpdateErrors; that
 * recomputes HasErrors and then raises ErrorsChanged. ValidateAll and RaiseAllPropertyChanged
 * reflect over every public instance property to validate or notify in bulk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Zensatro.Shared.MvvmHelper.Mvvm;

namespace Zensatro.Shared.MvvmBase
{
    public abstract class ModelBase
        : BindableBase, INotifyDataErrorInfo
    {
        #region 検証

        /// <summary>
        /// Maps a property name to its messages; a null array means the property currently passes,
        /// so entries are overwritten rather than removed.
        /// </summary>
        protected Dictionary<string, string[]> Errors { get; } = new Dictionary<string, string[]>();

        private bool _hasErrors;
        [JsonIgnore]
        public bool HasErrors
        {
            get => _hasErrors;
            private set => SetProperty(ref _hasErrors, value);
        }
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        /// <summary>
        /// Returns null for a blank name or a name never validated, as well as for a property
        /// stored as passing.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            IEnumerable errors = null;

            if (!string.IsNullOrWhiteSpace(propertyName))
            {
                if (Errors.ContainsKey(propertyName))
                {
                    errors = Errors[propertyName];
                }
            }

            return errors;
        }

        /// <summary>
        /// Joins the property's non-null messages with newlines, giving an empty string when there
        /// are none.
        /// </summary>
        public string GetErrorsMessage(string propertyName)
        {
            string joinedMessage = string.Empty;

            if (GetErrors(propertyName) != null)
            {
                var errorList = GetErrors(propertyName).OfType<string>().Where(x => x != null);
                joinedMessage =
                    string.Join("\n", errorList.Select(x => x));
            }

            return joinedMessage;
        }

        /// <summary>
        /// Yields one string array per property that has errors, not a flattened message list.
        /// </summary>
        public IEnumerable GetAllErrors()
        {
            var errors = Errors.Values.Where(x => x != null);

            return errors;
        }

        public string GetAllErrorsMessage()
        {
            var errors = Errors.Values.Where(x => x != null).SelectMany(x => x);
            var joinedMessage = string.Join("\n", errors.Select(x => x.ToString()));
            return joinedMessage;
        }

        protected virtual void RaiseErrorsChanged([CallerMemberName] string propertyName = "")
        {
            RaiseErrorsChanged(new DataErrorsChangedEventArgs(propertyName));
        }

        protected virtual void RaiseErrorsChanged(DataErrorsChangedEventArgs args)
        {
            ErrorsChanged?.Invoke(this, args);
        }

        /// <summary>
        /// Blank names are ignored. HasErrors is recomputed across all properties before the event
        /// fires, so handlers already see the new value.
        /// </summary>
        protected void UpdateErrors(string[] messages, [CallerMemberName] string propertyName = "")
        {
            if (!string.IsNullOrWhiteSpace(propertyName))
            {
                Errors[propertyName] = messages;
                HasErrors = Errors.Values.Any(x => x != null);
                RaiseErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// Checks the candidate value against the attributes on the named property, so it can run
        /// before the value is assigned. It returns null when valid. For example, null on a
        /// [Required] property gives that attribute's message.
        /// </summary>
        public virtual string[] GetValidationMessage(object value, [CallerMemberName] string propertyName = "")
        {
            string[] errors = null;

            var vc = new ValidationContext(this) { MemberName = propertyName };
            var vResults = new List<ValidationResult>();
            var validate = Validator.TryValidateProperty(value, vc, vResults);

            if (!validate)
            {
                errors = vResults.Select(error => error.ErrorMessage).ToArray();
            }

            return errors;
        }

        /// <summary>
        /// True when the property ended up with no stored errors.
        /// </summary>
        protected bool Validation(object value, [CallerMemberName] string propertyName = "")
        {
            var error = GetValidationMessage(value, propertyName);

            UpdateErrors(error, propertyName);

            return GetErrors(propertyName) == null;
        }

        public void ValidateAll()
        {
            // Every public instance property is checked, HasErrors included.
            var properties = GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            foreach (var item in properties)
            {
                var value = item.GetValue(this);
                Validation(value, item.Name);
            }
        }

        #endregion


        #region 全プロパティ変更通知

        /// <summary>
        /// このモデルの全プロパティの変更通知を発行
        /// </summary>
        public virtual void RaiseAllPropertyChanged()
        {
            var properties = GetType().GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
            foreach (var item in properties)
            {
                base.RaisePropertyChanged(item.Name);
            }
        }

        #endregion
    }
}
