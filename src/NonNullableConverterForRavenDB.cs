/*
 * Writes any closed _<T> as just the JSON of the value held in its __ member, and reads that JSON
 * back as a T before passing it to a _<T> constructor.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Newtonsoft.Json;
using Lantenix.Common.NonNullable;
namespace Lantenix.Common.NonNullable.RavenDb
{
    public class NonNullableConverterForRavenDb : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(_<>);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {

            // Chooses the first public constructor that has parameters; it is called with one
            // argument, so it must accept a single T.
            var constructorInfo = objectType.GetConstructors().First(constructor => constructor.GetParameters().Any());
            // For _<string>, JSON "abc" is read as the string "abc".
            var deserialized = serializer.Deserialize(reader, objectType.GetGenericArguments().First());
            return constructorInfo.Invoke(new []{deserialized});
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            dynamic nonNullable = value;
            // Bound at runtime, so a missing __ member throws only here.
            var underlyingValue = nonNullable.__;
            // Serializing with T as the declared type leaves no wrapper object in the JSON.
            serializer.Serialize(writer, underlyingValue, value.GetType().GetGenericArguments().First());
        }
    }
}
