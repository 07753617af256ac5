/*
 * Internal enum naming array, object, property and value positions in JSON.
 */
namespace LitJson
{
    internal enum Condition {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
