/*
 * Declares a callback delegate taking a single string argument named xml.
 */
using UnityEngine;
namespace NetManager
{
    public delegate void RequestCallbackStringTable(string xml);
}
