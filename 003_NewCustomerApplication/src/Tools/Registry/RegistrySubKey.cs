/*
 * Holds one constant, a registry sub-key path two levels deep.
 */
namespace NewCustomerApplication.Tools.Registry
{
    public class RegistrySubKey
    {
        public const string SUB_KEY = @"CargoData\Values";
    }
}
