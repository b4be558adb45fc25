/*
 * One license entry shown as text fields, whose Children collection holds further entries so they
 * can nest into a tree.
 */
using System.Collections.ObjectModel;

namespace Zensatro.Licenses.Common
{
    public interface ILicenseInformation
    {
        ObservableCollection<ILicenseInformation> Children { get; set; }

        string CustomerNo { get; set; }

        string ProductName { get; set; }

        string Expiration { get; set; }

        string FeatureName { get; set; }
    }
}
