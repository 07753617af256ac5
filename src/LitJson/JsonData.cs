/*
 * Delegate type for a parameterless factory that returns an IJsonWrapper.
 */
namespace LitJson
{
    public delegate IJsonWrapper WrapperFactory();
}
