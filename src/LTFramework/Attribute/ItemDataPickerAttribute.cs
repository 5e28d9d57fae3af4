/*
 * Marker attribute with no members or behaviour of its own.
 */
namespace LTFramework.Attribute
{
    public class ItemDataPickerAttribute : System.Attribute
    {
    }
}
