/*
 * The kind of a contact entry; ToExportData reads Phone entries as phone numbers.
 */
namespace Melteria;

public enum ContactInfo
{
    Phone,
    Email
}
