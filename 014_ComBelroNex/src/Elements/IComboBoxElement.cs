/*
 * Describes a combo box item by a key, a value and an image index.
 */
namespace Com.BelroNex.Elements
{
    public interface IComboBoxElement
    {
        string Key { get; }
        object Value { get; }
        int ImageIndex { get; }
    }
}
