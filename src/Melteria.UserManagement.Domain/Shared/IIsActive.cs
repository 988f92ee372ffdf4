/*
 * Contract for any type that exposes a settable boolean IsActive flag.
 */
namespace Melteria;

public interface IIsActive
{
    bool IsActive { get; set; }
}
