/*
 * User roles, stored as numbers: Administrator is 1 and Operator is 2.
 */
namespace PellaRa.BridaRa.Services
{
    public enum UserType
    {
        Administrator = 1,
        Operator = 2
    }
}
