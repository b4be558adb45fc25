/*
 * Validates a single nested ModelBase property by calling its ValidateAll and passing only when
 * HasErrors is false; null and other values pass. The context overload reuses that bool check and,
 * on failure, returns the model's GetAllErrorsMessage text tied to the member name.
 */
using System.ComponentModel.DataAnnotations;

namespace Zensatro.Shared.MvvmBase
{
    /// <summary>
    /// 再起的に呼出して利用できるModelの場合に利用する
    /// </summary>
    public class NestedModelValidation : ValidationAttribute
    {

        public override bool IsValid(object value)
        {
            bool b = true;
            if (value is ModelBase model)
            {
                model.ValidateAll();
                b =  (!model.HasErrors);
            }
            return b;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var result = ValidationResult.Success;

            if (value is ModelBase model)
            {
                if (!IsValid(value))
                {
                    var members = validationContext.MemberName != null ? new[] { validationContext.MemberName } : null;
                    result = new ValidationResult(model.GetAllErrorsMessage(), members);
                }
            }

            return result;
        }
    }
}
