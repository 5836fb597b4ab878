/*
 * Creates a view at a byte offset from a base pointer; subclasses build the view from that address
 * in Construct.
 */
namespace Interpreter;

public abstract unsafe class ViewFactoryBase<THeader, TView>
{
    protected byte* _memory;

    protected ViewFactoryBase(byte* memory)
    {
        _memory = memory;
    }

    protected abstract TView Construct(void* ptr);

    public TView Create(ulong offset)
    {
        return Construct(_memory + offset);
    }
}
