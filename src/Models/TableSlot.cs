/// <summary>
/// A table or shelf slot at pos, holding one element or none.
/// </summary>
public class TableSlot
{
    public int pos;
    public Property<Element> element = new Property<Element>();
}
