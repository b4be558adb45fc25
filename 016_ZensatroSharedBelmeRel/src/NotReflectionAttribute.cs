/*
 * An attribute with no members or data, usable as a plain marker.
 */
using System;

namespace Zensatro.Shared.BelmeRel
{
    public class NotReflectionAttribute : Attribute
    {
        public NotReflectionAttribute() : base()
        {
        }
    }
}
