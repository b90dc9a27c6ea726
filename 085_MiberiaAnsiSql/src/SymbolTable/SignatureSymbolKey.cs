using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Contains the key of a callable element including its signature
/// </summary>
public class SignatureSymbolKey : Common.SymbolTable.Interfaces.ISymbolKey
{
    private ISymbolKey objectName;
    private List<SqlType> parameterTypes;
    private List<string> parameterNames;
    private List<bool> optionalValue;

    private bool isCallKey;
    private readonly SqlTypesComparer comparer;

    /// <summary>
    /// Creates a new symbol key including the signature
    /// </summary>
    /// <param name="objectName">The name of the callable object. For example the complete name of a function or procedure</param>
    /// <param name="parameterTypes">The types of the parameters taken ordered the way they are taken</param>
    /// <param name="parameterNames">The names of the parameters in order</param>
    /// <param name="optionalValue">A list indicating if the parameters are optional (have default values)</param>
    /// <param name="isCallKey">Specifies if this key is made from call data and therefore not from the object definition</param>
    /// <param name="comparer">An optional comparer that can be used to compare the types</param>
    public SignatureSymbolKey(ISymbolKey objectName, List<SqlType> parameterTypes, List<string> parameterNames, List<bool> optionalValue, bool isCallKey = false, SqlTypesComparer comparer = null)
    {
        this.objectName = objectName;
        this.parameterTypes = parameterTypes;
        this.parameterNames = parameterNames;
        this.optionalValue = optionalValue;
        this.isCallKey = isCallKey;
        this.comparer = comparer;
    }

    /// <summary>
    /// A key generated using the given signatrue
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class SignatureSymbolKeySerializer : SerializerDelegate<SignatureSymbolKey>
    {
        /// <summary>
        /// This number identifies the serializer in stored data and must stay unchanged for
        /// existing data to load.
        /// </summary>
        public override long Key => 638246931281436420;

        protected override SignatureSymbolKey CreateObject(SerializerContext ctx)
        {
            return new SignatureSymbolKey();
        }

        protected override void Serialize(SignatureSymbolKey node, SerializerContext ctx)
        {
            ctx.Write(node.objectName);
            // Types are written as packed unsigned integers and read back with the same cast, so
            // the SqlType values form part of the stored format.
            ctx.Write(node.parameterTypes, (item, _) => ctx.WritePacked((uint)item));
            ctx.Write(node.parameterNames);
            ctx.Write(node.optionalValue);
            ctx.Write(node.isCallKey);
        }

        protected override void Deserialize(SignatureSymbolKey node, SerializerContext ctx)
        {
            node.objectName = (ISymbolKey)ctx.Read();
            node.parameterTypes = ctx.ReadCollection(i => new List<SqlType>(), (i, result, ctx) => result.Add((SqlType)ctx.ReadPacked()));
            node.parameterNames = (List<string>)ctx.Read();
            node.optionalValue = (List<bool>)ctx.Read();
            node.isCallKey = (bool)ctx.Read();
        }
    }

    private SignatureSymbolKey()
    {
    }

    /// <summary>
    /// The unique identifier of the key
    /// </summary>
    public string Key
    {
        // The key lists parameter types only, so overloads differing just in names or optional
        // flags share the same text; for example a key "f" with types Integer and Varchar gives
        // "f(Integer,Varchar)".
        get { return $"{objectName.Key}({string.Join(',', parameterTypes)})"; }
    }

    /// <inheritdoc/>
    public override bool Equals(object obj)
    {
        return Equals(obj as SignatureSymbolKey);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        // The hash calls the parameterless GetHashCode on the comparer, so every key gets the same
        // hash and dictionary lookups always fall through to Equals; this is what lets a call key
        // match a definition key with different types.
        return 249886028 + EqualityComparer<List<SqlType>>.Default.GetHashCode();
    }

    private bool Equals(SignatureSymbolKey other)
    {
        if (other == null || !other.objectName.Equals(objectName))
        {
            return false;
        }

        // Equality is asymmetric: only the argument decides whether call matching applies, so a
        // definition must be the receiver and the call key the argument.
        if (other.isCallKey)
        {
            return CallIsEquivalent(other);
        }

        // Definition keys match only when names (case-insensitive) and types agree position by
        // position; optional flags are not compared.
        return parameterNames.SequenceEqual(other.parameterNames, StringComparer.OrdinalIgnoreCase) &&
            parameterTypes.SequenceEqual(other.parameterTypes);
    }

    private bool CallIsEquivalent(SignatureSymbolKey callKey)
    {
        // A call key holding exactly one Any type matches every overload of the same name.
        if (callKey.IsAnyOverload())
        {
            return true;
        } 

        var parameterMap = GetParameters(parameterNames);

        // Quick negatives: any extra named arg not in the overload? fail early
        if (callKey.parameterNames.Count > parameterNames.Count)
            return false;

        // Unnamed arguments are skipped here; every named argument must name a parameter of this
        // overload.
        if (callKey.parameterNames.Any(x => !string.IsNullOrEmpty(x) && !parameterMap.ContainsKey(x)))
            return false;

        var matched = new bool[parameterNames.Count];

        for (int callIdx = 0; callIdx < callKey.parameterNames.Count; callIdx++)
        {
            // Positional arguments check the type at the same position; a named argument instead
            // checks, and marks, the parameter it names, so the same slot can be marked twice.
            int index = callIdx;
            var name = callKey.parameterNames[callIdx];
            var type = callKey.parameterTypes[callIdx];
            var expected = parameterTypes[callIdx];

            if (!string.IsNullOrEmpty(name) && parameterMap.TryGetValue(name, out var byName))
            {
                expected = parameterTypes[byName];
                index = byName;
            }

            // The call key's comparer, not this key's, decides type equivalence; without one the
            // types must be identical.
            var typeIsEquivalent = callKey.comparer?.Equals(expected, type) ?? (expected == type);

            if (typeIsEquivalent)
                matched[index] = true;
            else
                return false;
        }

        // Every parameter left unmatched must be optional, otherwise the call is missing a
        // required argument.
        for (int idx = 0; idx < matched.Length; idx++)
        {
            if (!matched[idx] && !optionalValue[idx])
                return false;
        }

        return true;
    }

    private bool IsAnyOverload()
    {
        // This method is for supporting snowconvert UDFs, in which all overloads are merged in one single empty signature (Any).
        return parameterTypes.Count == 1 && parameterTypes[0] == SqlType.AnyType;
    }

    /// <summary>
    /// With duplicate names the first position wins, since TryAdd keeps the existing entry.
    /// </summary>
    private IDictionary<string, int> GetParameters(IList<string> parameters)
    {
        var result = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < parameters.Count; i++)
        {
            result.TryAdd(parameters[i], i);
        }
        return result;
    }
}
