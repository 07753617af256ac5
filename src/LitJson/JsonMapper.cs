/*
 * Declares a per-member metadata record (member, field-or-property flag, type) and importer and
 * exporter delegate shapes, each in an untyped internal and a generic public form.
 */
using System;
using System.Reflection;


namespace LitJson
{
    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }
    
    
    // Delegates
    internal delegate object ImporterFunc (object input);
    public   delegate TValue ImporterFunc<TJson, TValue>(TJson input);
    
    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public   delegate void ExporterFunc<T> (T obj, JsonWriter writer);
}
