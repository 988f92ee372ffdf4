/*
 * Two priority values, Normal and Urgent; referring physician constructors take one.
 */
namespace Melteria.Masterdata.Enums;

public enum Priority
{
    Normal,
    Urgent
}
