/*
 * Declares the single member every model exposes: a read-only Value.
 */
namespace ValsaTia.Model
{
    public interface IModel
    {
        object Value { get; }
    }
}
