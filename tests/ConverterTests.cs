/*
 * Tests that the converter writes each _<T> field as its bare JSON value, reads it back, claims
 * only closed _<T> types, and lets a JSON null surface as the constructor's ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Lantenix.Common.NonNullable;
using Lantenix.Common.NonNullable.RavenDb;
using Newtonsoft.Json;
using Xunit;

/// <summary>
/// One reference-type and one value-type field, so a single round trip covers both kinds of T.
/// </summary>
public class Holder
{
    public _<string> Name;
    public _<int> Count;
}

public class ConverterTests
{
    /// <summary>
    /// Without this converter, Json.NET would write each wrapper as an object holding its public __
    /// property.
    /// </summary>
    static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { Converters = { new NonNullableConverterForRavenDb() } };

    [Fact]
    public void WritesPlainValuesAndReadsThemBack()
    {
        var json = JsonConvert.SerializeObject(new Holder { Name = new _<string>("abc"), Count = new _<int>(3) }, Settings);
        Assert.Equal("{\"Name\":\"abc\",\"Count\":3}", json);
        var read = JsonConvert.DeserializeObject<Holder>(json, Settings);
        Assert.Equal("abc", read.Name.__);
        Assert.Equal(3, read.Count.__);
    }

    [Fact]
    public void ClaimsOnlyClosedNonNullableTypes()
    {
        var converter = new NonNullableConverterForRavenDb();
        Assert.True(converter.CanConvert(typeof(_<int>)));
        Assert.False(converter.CanConvert(typeof(int)));
        Assert.False(converter.CanConvert(typeof(List<int>)));
    }

    [Fact]
    public void RefusesNull()
    {
        // The test expects the null rejection wrapped in TargetInvocationException, the wrapping a
        // reflected constructor call adds.
        var e = Assert.Throws<TargetInvocationException>(() => JsonConvert.DeserializeObject<Holder>("{\"Name\":null}", Settings));
        Assert.IsType<ArgumentNullException>(e.InnerException);
    }
}
