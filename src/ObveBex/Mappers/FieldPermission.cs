/*
 * Enumerates two field permission values, R and RW, numbered 0 and 1 by default.
 */
namespace ObveBex.Mappers
{
    public enum FieldPermission
    {
        R,
        RW
    }
}
