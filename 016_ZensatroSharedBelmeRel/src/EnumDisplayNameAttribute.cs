/*
 * Attribute for enum fields that supplies a display name, given either directly or read from a
 * static string property named by Resource on ResourceType. GetDisplayName resolves a value's name
 * by trying this attribute first, then DescriptionAttribute, then the field's own name. The
 * Resource and ResourceType setters each retry the lookup, so the name is filled once both are
 * set, in either order.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Zensatro.Shared.BelmeRel
{
    /// <summary>
    /// Enum用のDisplayName属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDisplayNameAttribute : Attribute
    {
        /// <summary>
        /// 表示名を指定しない初期化
        /// </summary>
        public EnumDisplayNameAttribute() { }
        /// <summary>
        /// 表示名を指定して初期化
        /// </summary>
        /// <param name="name">表示名</param>
        public EnumDisplayNameAttribute(string name) => Name = name;

        /// <summary>
        /// Overwritten by the resource lookup once both Resource and ResourceType are set; if no
        /// such property exists, it becomes null.
        /// </summary>
        public string Name { get; set; }

        private string _resource;
        private Type _resourceType;
        public string Resource
        {
            get => _resource;
            set
            {
                _resource = value;

                SetNameFromResource();
            }
        }

        public Type ResourceType
        {
            get => _resourceType;
            set
            {
                _resourceType = value;

                SetNameFromResource();
            }
        }

        private void SetNameFromResource()
        {
            // Returns until both halves are set, so the first setter to run has no effect on Name.
            if (_resourceType == null || _resource == null) return;
            var property = _resourceType.GetProperty(
                _resource,
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static
            );

            // The instance argument is ignored for a static property, and a value that is not a
            // string yields null.
            Name = property?.GetValue(_resourceType, null) as string;
        }


        /// <summary>
        /// 指定した列挙型の表示名を返す
        /// </summary>
        /// <remarks>
        /// EnumDisplayName属性が設定されているか、DescriptionAttributeが設定の場合はそれをnameとして返す
        /// どちらも設定されていなければ列挙子名を返す
        /// </remarks>
        /// <typeparam name="T">Enum型</typeparam>
        /// <param name="value">値</param>
        /// <returns>表示名</returns>
        public static string GetDisplayName<T>(T value)
        {
            string name = string.Empty;
            // value must be one defined enum member, because ToString has to produce a field name
            // for GetField.
            var fi = value.GetType().GetField(value.ToString());
            name = (fi.GetCustomAttributes(
                    typeof(EnumDisplayNameAttribute), false)
                .FirstOrDefault() as EnumDisplayNameAttribute)?.Name;
            // A null or empty name from the first attribute falls through to DescriptionAttribute,
            // and then to the field name.
            if(string.IsNullOrEmpty(name)) name = (fi.GetCustomAttributes(
                    typeof(DescriptionAttribute), false)
                .FirstOrDefault() as DescriptionAttribute)?.Description;
            
            if(string.IsNullOrEmpty(name)) name = fi.Name;

            return name;
        }
    }
}
