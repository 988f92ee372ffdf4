/*
 * Contract for any type that carries a readable and writable string Code.
 */
namespace Melteria;

public interface IHasCode
{
    string Code { get; set; }
}
