/*
 * Validates each ModelBase item in a collection by calling its ValidateAll and reading HasErrors,
 * and stops at the first item that has errors. The bool overload reports only pass or fail. The
 * context overload also builds an error from that item's GetAllErrorsMessage, tied to the
 * validated member. Both overloads go through the private ModelBase helper.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Zensatro.Shared.MvvmBase
{
    /// <summary>
    /// 入れ子状態になっているModelを再起的に呼び出して対象の値検証を行う
    /// </summary>
    public class NestedEnumerableModelValidation : ValidationAttribute
    {
        /// <summary>
        /// 入れ子状態になっているModelを再起的に呼び出して対象の値検証を行う
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool IsValid(object value)
        {
            var result = true;
            // Null, non-enumerable values and empty collections pass; items that are not ModelBase
            // are skipped.
            if (value is IEnumerable enumerable)
            {
                foreach(var ele in enumerable)
                {
                    if (ele is ModelBase modelBase)
                    {
                        // Overload resolution picks the private ModelBase helper here rather than
                        // this method, so there is no self-recursion; items after the first
                        // failing one are never validated.
                        if (!IsValid(modelBase))
                        {
                            result = false;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        ///  ModelBaseのValidateAllを呼び出して判定する
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool IsValid(ModelBase value)
        {
            value.ValidateAll();
            return !value.HasErrors;

        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var result = ValidationResult.Success;

            if (value is IEnumerable enumerable)
            {
                foreach(var ele in enumerable)
                {
                    if (ele is ModelBase modelBase)
                    {
                        if (!IsValid(modelBase))
                        {
                            // When the context has no MemberName, the result carries no member
                            // names.
                            var members = validationContext.MemberName != null ? new[] { validationContext.MemberName } : null;
                            result = new ValidationResult(modelBase.GetAllErrorsMessage(), members);
                            break;
                        }
                    }
                }
            }

            return result;
        }
    }
}
