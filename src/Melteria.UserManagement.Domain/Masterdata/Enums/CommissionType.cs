/*
 * Whether a commission is a percentage or a fixed amount.
 */
namespace Melteria.Masterdata.Enums;

public enum CommissionType
{
    Percentage,
    FixedAmount
}
