/*
 * Declares fifteen keyword node types for an Oracle SQL syntax tree, each holding one value of its
 * own kind type converted to a shared keyword type. All follow one pattern: two internal
 * constructors feed the kind and metadata to the base keyword, with or without source text; an
 * implicit conversion turns a bare kind into a node by calling the matching factory on
 * OraEmit.Instance; AstType and NodeIndex report a class constant and a per-type index; and a
 * nested Serializer, exported for MEF discovery, creates empty instances and names its type by a
 * long key. Fourteen classes derive from OraKeyword and list IUnfixedAtom, while
 * OraTypeAliasKeyword derives from an AnsiSql type-alias base instead.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Keyword node whose kind is a SortNoSort value; every constructor hands that value to the
    /// base OraKeyword as a Keyword, so the base sees only the shared keyword type and never
    /// SortNoSort itself.
    /// </summary>
    public class OraSortOrNoSortKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Serialization key returned by the nested Serializer's Key; as a const it is fixed at
        /// compile time, and every class in this file carries a different value, which keeps their
        /// serializer keys apart.
        /// </summary>
        private const long uniqueKey = 639276723781025460L;

        /// <summary>
        /// Parameterless constructor that sets nothing itself; the nested Serializer's CreateObject
        /// calls it to get an instance. Being protected, it is also reachable from subclasses,
        /// whereas several sibling classes keep theirs private.
        /// </summary>
        protected OraSortOrNoSortKeyword()
        {
        }

        /// <summary>
        /// Builds the node from a kind and emit metadata with no source text; the kind is cast to
        /// Keyword so the one base constructor accepts it, and md is passed by reference, so the
        /// base works on the caller's variable rather than a copy.
        /// </summary>
        internal OraSortOrNoSortKeyword(SortNoSort kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }

        /// <summary>
        /// Variant that also carries source text and pairs it with AtomMetadata instead of
        /// EmitMetadata; text and the converted kind go to the base as given, and this constructor
        /// does not inspect the text.
        /// </summary>
        internal OraSortOrNoSortKeyword(string text, SortNoSort kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }

        /// <summary>
        /// Lets a plain SortNoSort value stand wherever this node type is expected, such as
        /// assigning a kind straight to a variable of this class; the result comes from
        /// OraEmit.Instance.SortOrNoSortKeyword with default(Comments), so this path never passes
        /// caller-supplied comments and each conversion calls the factory again.
        /// </summary>
        public static implicit operator OraSortOrNoSortKeyword(SortNoSort kind)
        {
            return OraEmit.Instance.SortOrNoSortKeyword(kind, default(Comments));
        }

        /// <summary>
        /// Reports the AST type id held in OraConstants; the attribute keeps this one-line getter
        /// out of code coverage figures.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.SortOrNoSortKeyword;
            }
        }

        /// <summary>
        /// Returns the per-type index from the static field below rather than a constant, so its
        /// value is known only once the type is initialised.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraSortOrNoSortKeyword.nodeIndex;
            }
        }

        /// <summary>
        /// Assigned once, when the type is initialised, from Atom.GetNodeIndex; unlike uniqueKey it
        /// is produced at run time, so nothing in this class fixes which number it receives.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Serializer for this node type; the Export attribute publishes it under the
        /// ISerializerDelegate contract so a MEF composition importing that contract can find it
        /// without a registration call here.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraSortOrNoSortKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// Returns an instance from the parameterless constructor; ctx is not read and no field
            /// is set, so the object carries only what that constructor leaves.
            /// </summary>
            protected override OraSortOrNoSortKeyword CreateObject(SerializerContext ctx)
            {
                return new OraSortOrNoSortKeyword();
            }

            /// <summary>
            /// Identifies this serializer by the class's uniqueKey constant; altering that constant
            /// alters the key under which this type is handled.
            /// </summary>
            public override long Key
            {
                get
                {
                    return OraSortOrNoSortKeyword.uniqueKey;
                }
            }
            
        }
        
    }
    
    /// <summary>
    /// Keyword node for a SpatialTypes kind. Its parameterless constructor is private, which still
    /// lets the nested Serializer call it, since a nested type can reach private members of its
    /// enclosing type, but rules out use from subclasses.
    /// </summary>
    public class OraSpatialTypesKeyword : OraKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Distinct serialization key for this class, read only by its Serializer's Key property.
        /// </summary>
        private const long uniqueKey = 639276723781025590L;
        
        private OraSpatialTypesKeyword()
        {
        }
        
        /// <summary>
        /// Text-free form used with EmitMetadata; the SpatialTypes value reaches the base only
        /// after the cast to Keyword.
        /// </summary>
        internal OraSpatialTypesKeyword(SpatialTypes kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Form that keeps the given source text alongside the kind, for callers holding
        /// AtomMetadata.
        /// </summary>
        internal OraSpatialTypesKeyword(string text, SpatialTypes kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Converts a SpatialTypes value by calling OraEmit.Instance.SpatialTypesKeyword with
        /// default(Comments) as the comments argument.
        /// </summary>
        public static implicit operator OraSpatialTypesKeyword(SpatialTypes kind)
        {
            return OraEmit.Instance.SpatialTypesKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.SpatialTypesKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraSpatialTypesKeyword.nodeIndex;
            }
        }

        /// <summary>
        /// Per-type index set during static initialisation and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        /// <summary>
        /// MEF-exported serializer delegate; its CreateObject depends on the private constructor of
        /// the enclosing class.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraSpatialTypesKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override OraSpatialTypesKeyword CreateObject(SerializerContext ctx)
            {
                return new OraSpatialTypesKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return OraSpatialTypesKeyword.uniqueKey;
                }
            }
            
        }
    }
    
    /// <summary>
    /// Keyword node whose kind type is FoundIsOpenNotFound although the class and factory are named
    /// SqlPercent; constructors, conversion and serializer all take that same kind type.
    /// </summary>
    public class OraSqlPercentKeyword : OraKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723781025716L;
        
        protected OraSqlPercentKeyword()
        {
        }
        
        /// <summary>
        /// Emit-time constructor: no text, kind cast to Keyword, metadata passed by reference.
        /// </summary>
        internal OraSqlPercentKeyword(FoundIsOpenNotFound kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }
        
        internal OraSqlPercentKeyword(string text, FoundIsOpenNotFound kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Routes the conversion through OraEmit.Instance.SqlPercentKeyword, whose name follows the
        /// class rather than the kind type.
        /// </summary>
        public static implicit operator OraSqlPercentKeyword(FoundIsOpenNotFound kind)
        {
            return OraEmit.Instance.SqlPercentKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.SqlPercentKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraSqlPercentKeyword.nodeIndex;
            }
        }

        /// <summary>
        /// Static index obtained once from Atom.GetNodeIndex and exposed through NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraSqlPercentKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// Creates the instance through the protected constructor; nothing from ctx is used.
            /// </summary>
            protected override OraSqlPercentKeyword CreateObject(SerializerContext ctx)
            {
                return new OraSqlPercentKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return OraSqlPercentKeyword.uniqueKey;
                }
            }
            
        }
    }
    
    /// <summary>
    /// Keyword node for a StrictLaxKeyword kind; its constructors are declared in a different order
    /// from the other classes, which has no effect on how any of them runs.
    /// </summary>
    public class OraStrictLaxKeyword : OraKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723781025833L;
        
        /// <summary>
        /// Takes the kind without text; the cast to Keyword is what lets this specialised kind
        /// share the base constructor.
        /// </summary>
        internal OraStrictLaxKeyword(StrictLaxKeyword kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }
        
        internal OraStrictLaxKeyword(string text, StrictLaxKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Protected parameterless constructor used by the Serializer, called without any kind or
        /// metadata.
        /// </summary>
        protected OraStrictLaxKeyword()
        {
        }
        
        /// <summary>
        /// Turns a StrictLaxKeyword value into a node through OraEmit.Instance.StrictLaxKeyword,
        /// comments defaulted.
        /// </summary>
        public static implicit operator OraStrictLaxKeyword(StrictLaxKeyword kind)
        {
            return OraEmit.Instance.StrictLaxKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.StrictLaxKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraStrictLaxKeyword.nodeIndex;
            }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraStrictLaxKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override OraStrictLaxKeyword CreateObject(SerializerContext ctx)
            {
                return new OraStrictLaxKeyword();
            }
            
            /// <summary>
            /// Key comes from this class's own constant, separate from every sibling's.
            /// </summary>
            public override long Key
            {
                get
                {
                    return OraStrictLaxKeyword.uniqueKey;
                }
            }
            
        }
    }
    
    /// <summary>
    /// Keyword node for a TableScopeKeyword kind, with a private parameterless constructor
    /// reachable only from inside the class and its nested Serializer.
    /// </summary>
    public class OraTableScopeKeyword : OraKeyword, IUnfixedAtom
    {
        
        private const long uniqueKey = 639276723781025974L;
        
        private OraTableScopeKeyword()
        {
        }
        
        /// <summary>
        /// Builds from a kind and EmitMetadata; no text is passed, so the base receives only the
        /// converted kind and metadata.
        /// </summary>
        internal OraTableScopeKeyword(TableScopeKeyword kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }
        
        internal OraTableScopeKeyword(string text, TableScopeKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion backed by OraEmit.Instance.TableScopeKeyword with default(Comments).
        /// </summary>
        public static implicit operator OraTableScopeKeyword(TableScopeKeyword kind)
        {
            return OraEmit.Instance.TableScopeKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TableScopeKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraTableScopeKeyword.nodeIndex;
            }
        }

        /// <summary>
        /// Index fixed at type initialisation; NodeIndex reads it on every call.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraTableScopeKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// Uses the private constructor, which is possible because this Serializer is nested in
            /// the class.
            /// </summary>
            protected override OraTableScopeKeyword CreateObject(SerializerContext ctx)
            {
                return new OraTableScopeKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return OraTableScopeKeyword.uniqueKey;
                }
            }
            
        }
        
    }
    
    /// <summary>
    /// Keyword node for a TdoStruct kind, following the same constructor, conversion and serializer
    /// layout with a private bare constructor.
    /// </summary>
    public class OraTdoStructKeyword : OraKeyword, IUnfixedAtom
    {
        
        private const long uniqueKey = 639276723781026115L;
        
        private OraTdoStructKeyword()
        {
        }
        
        internal OraTdoStructKeyword(TdoStruct kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Text-bearing constructor; the text and AtomMetadata reach the base together with the
        /// cast kind.
        /// </summary>
        internal OraTdoStructKeyword(string text, TdoStruct kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Converts a TdoStruct value through OraEmit.Instance.TdoStructKeyword, passing
        /// default(Comments).
        /// </summary>
        public static implicit operator OraTdoStructKeyword(TdoStruct kind)
        {
            return OraEmit.Instance.TdoStructKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TdoStructKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraTdoStructKeyword.nodeIndex;
            }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraTdoStructKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override OraTdoStructKeyword CreateObject(SerializerContext ctx)
            {
                return new OraTdoStructKeyword();
            }
            
            /// <summary>
            /// Reports the TdoStruct class's constant as this serializer's key.
            /// </summary>
            public override long Key
            {
                get
                {
                    return OraTdoStructKeyword.uniqueKey;
                }
            }
            
        }
    }
    
    /// <summary>
    /// Keyword node for a TimezoneAbbrOrRegion kind; the class name shortens that type name, so the
    /// two must be matched by hand when searching.
    /// </summary>
    public class OraTimezoneAbbrRegionKeyword : OraKeyword, IUnfixedAtom
    {
        
        private const long uniqueKey = 639276723781026244L;
        
        private OraTimezoneAbbrRegionKeyword()
        {
        }
        
        /// <summary>
        /// Emit-time constructor that casts the TimezoneAbbrOrRegion value to Keyword for the base.
        /// </summary>
        internal OraTimezoneAbbrRegionKeyword(TimezoneAbbrOrRegion kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }
        
        internal OraTimezoneAbbrRegionKeyword(string text, TimezoneAbbrOrRegion kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Conversion backed by OraEmit.Instance.TimezoneAbbrRegionKeyword, named after the class
        /// rather than the kind type.
        /// </summary>
        public static implicit operator OraTimezoneAbbrRegionKeyword(TimezoneAbbrOrRegion kind)
        {
            return OraEmit.Instance.TimezoneAbbrRegionKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TimezoneAbbrRegionKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraTimezoneAbbrRegionKeyword.nodeIndex;
            }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraTimezoneAbbrRegionKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// Instance comes from the private constructor; ctx is not consulted.
            /// </summary>
            protected override OraTimezoneAbbrRegionKeyword CreateObject(SerializerContext ctx)
            {
                return new OraTimezoneAbbrRegionKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return OraTimezoneAbbrRegionKeyword.uniqueKey;
                }
            }
            
        }
    }
    
    /// <summary>
    /// Keyword node for a ToTimestamp kind with a protected bare constructor, so subclasses may
    /// also call it.
    /// </summary>
    public class OraToTimestampKeyword : OraKeyword, IUnfixedAtom
    {
        
        private const long uniqueKey = 639276723781026343L;
        
        protected OraToTimestampKeyword()
        {
        }
        
        internal OraToTimestampKeyword(ToTimestamp kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Keeps the given text with the kind for callers that hold AtomMetadata.
        /// </summary>
        internal OraToTimestampKeyword(string text, ToTimestamp kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Converts a ToTimestamp value via OraEmit.Instance.ToTimestampKeyword with
        /// default(Comments).
        /// </summary>
        public static implicit operator OraToTimestampKeyword(ToTimestamp kind)
        {
            return OraEmit.Instance.ToTimestampKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ToTimestampKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraToTimestampKeyword.nodeIndex;
            }
        }

        /// <summary>
        /// Per-type index taken once from Atom.GetNodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraToTimestampKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override OraToTimestampKeyword CreateObject(SerializerContext ctx)
            {
                return new OraToTimestampKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return OraToTimestampKeyword.uniqueKey;
                }
            }
        }
    }
    
    /// <summary>
    /// Keyword node for a TrimSpec kind, with the protected bare constructor used by its
    /// Serializer.
    /// </summary>
    public class OraTrimSpecKeyword : OraKeyword, IUnfixedAtom
    {
        
        private const long uniqueKey = 639276723781026468L;
        
        protected OraTrimSpecKeyword()
        {
        }
        
        /// <summary>
        /// No-text constructor; the TrimSpec value reaches the base only as a Keyword.
        /// </summary>
        internal OraTrimSpecKeyword(TrimSpec kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }
        
        internal OraTrimSpecKeyword(string text, TrimSpec kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion through OraEmit.Instance.TrimSpecKeyword, comments left at their
        /// default.
        /// </summary>
        public static implicit operator OraTrimSpecKeyword(TrimSpec kind)
        {
            return OraEmit.Instance.TrimSpecKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TrimSpecKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraTrimSpecKeyword.nodeIndex;
            }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraTrimSpecKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override OraTrimSpecKeyword CreateObject(SerializerContext ctx)
            {
                return new OraTrimSpecKeyword();
            }
            
            /// <summary>
            /// Serializer key drawn from this class's own constant.
            /// </summary>
            public override long Key
            {
                get
                {
                    return OraTrimSpecKeyword.uniqueKey;
                }
            }
        }
    }
    
    /// <summary>
    /// Type-alias keyword node for an OraTypeAlias kind; it is the only class here whose
    /// declaration derives from SqlTypeAliasKeywordBase in the AnsiSql AST instead of OraKeyword
    /// and does not list IUnfixedAtom.
    /// </summary>
    public class OraTypeAliasKeyword : Miberia.AnsiSql.AST.SqlTypeAliasKeywordBase
    {
        
        private const long uniqueKey = 639276723781026600L;
        
        protected OraTypeAliasKeyword()
        {
        }
        
        /// <summary>
        /// The cast names Miberia.AnsiSql.AST.Keyword explicitly, converting the OraTypeAlias value
        /// to the keyword type of the AnsiSql base.
        /// </summary>
        internal OraTypeAliasKeyword(OraTypeAlias kind, ref EmitMetadata md)
            : base((Miberia.AnsiSql.AST.Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Text-bearing form, casting to the same AnsiSql keyword type before the base call.
        /// </summary>
        internal OraTypeAliasKeyword(string text, OraTypeAlias kind, ref AtomMetadata md)
            : base(text, (Miberia.AnsiSql.AST.Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Converts an OraTypeAlias value through OraEmit.Instance.TypeAliasKeyword with
        /// default(Comments), as the OraKeyword-based classes do.
        /// </summary>
        public static implicit operator OraTypeAliasKeyword(OraTypeAlias kind)
        {
            return OraEmit.Instance.TypeAliasKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TypeAliasKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraTypeAliasKeyword.nodeIndex;
            }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        /// <summary>
        /// Exported and keyed like its siblings despite the different base; it still derives from
        /// Atom.Serializer of this class.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraTypeAliasKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override OraTypeAliasKeyword CreateObject(SerializerContext ctx)
            {
                return new OraTypeAliasKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return OraTypeAliasKeyword.uniqueKey;
                }
            }
            
        }
        
    }
    
    /// <summary>
    /// Keyword node taking a UnirqueOrBitmapOrMultivalue kind in every constructor and in its
    /// conversion, with a private bare constructor.
    /// </summary>
    public class OraUniqueBitmapMultivalueKeyword : OraKeyword, IUnfixedAtom
    {
        
        private const long uniqueKey = 639276723781026737L;
        
        private OraUniqueBitmapMultivalueKeyword()
        {
        }
        
        internal OraUniqueBitmapMultivalueKeyword(UnirqueOrBitmapOrMultivalue kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }
        
        internal OraUniqueBitmapMultivalueKeyword(string text, UnirqueOrBitmapOrMultivalue kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Conversion backed by OraEmit.Instance.UniqueBitmapMultivalueKeyword, comments defaulted.
        /// </summary>
        public static implicit operator OraUniqueBitmapMultivalueKeyword(UnirqueOrBitmapOrMultivalue kind)
        {
            return OraEmit.Instance.UniqueBitmapMultivalueKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.UniqueBitmapMultivalueKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraUniqueBitmapMultivalueKeyword.nodeIndex;
            }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraUniqueBitmapMultivalueKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// Creates the instance through the private constructor, reading nothing from ctx.
            /// </summary>
            protected override OraUniqueBitmapMultivalueKeyword CreateObject(SerializerContext ctx)
            {
                return new OraUniqueBitmapMultivalueKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return OraUniqueBitmapMultivalueKeyword.uniqueKey;
                }
            }
            
        }
    }
    
    /// <summary>
    /// Keyword node for a UnitKind kind, laid out like the others with a private bare constructor.
    /// </summary>
    public class OraUnitKindKeyword : OraKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723781026878L;
        
        private OraUnitKindKeyword()
        {
        }
        
        /// <summary>
        /// Emit-time constructor: kind cast to Keyword, EmitMetadata passed by reference, no text.
        /// </summary>
        internal OraUnitKindKeyword(UnitKind kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }
        
        internal OraUnitKindKeyword(string text, UnitKind kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Lets a UnitKind value convert implicitly through OraEmit.Instance.UnitKindKeyword.
        /// </summary>
        public static implicit operator OraUnitKindKeyword(UnitKind kind)
        {
            return OraEmit.Instance.UnitKindKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.UnitKindKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraUnitKindKeyword.nodeIndex;
            }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraUnitKindKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override OraUnitKindKeyword CreateObject(SerializerContext ctx)
            {
                return new OraUnitKindKeyword();
            }
            
            /// <summary>
            /// Key taken from this class's constant, distinct from all siblings.
            /// </summary>
            public override long Key
            {
                get
                {
                    return OraUnitKindKeyword.uniqueKey;
                }
            }
            
        }
    }
    
    /// <summary>
    /// Keyword node for an UpdatedAll kind, whose private bare constructor serves only the nested
    /// Serializer.
    /// </summary>
    public class OraUpdatedAllKeyword : OraKeyword, IUnfixedAtom
    {
        
        private const long uniqueKey = 639276723781026996L;
        
        private OraUpdatedAllKeyword()
        {
        }
        
        internal OraUpdatedAllKeyword(UpdatedAll kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Text-bearing constructor for callers holding AtomMetadata.
        /// </summary>
        internal OraUpdatedAllKeyword(string text, UpdatedAll kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Converts an UpdatedAll value via OraEmit.Instance.UpdatedAllKeyword with
        /// default(Comments).
        /// </summary>
        public static implicit operator OraUpdatedAllKeyword(UpdatedAll kind)
        {
            return OraEmit.Instance.UpdatedAllKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.UpdatedAllKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraUpdatedAllKeyword.nodeIndex;
            }
        }

        /// <summary>
        /// Index obtained once at type initialisation and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraUpdatedAllKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override OraUpdatedAllKeyword CreateObject(SerializerContext ctx)
            {
                return new OraUpdatedAllKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return OraUpdatedAllKeyword.uniqueKey;
                }
            }
        }
    }
    
    /// <summary>
    /// Keyword node for a UsableUnusable kind with a private bare constructor.
    /// </summary>
    public class OraUsableUnusableKeyword : OraKeyword, IUnfixedAtom
    {
        
        private const long uniqueKey = 639276723781027138L;
        
        private OraUsableUnusableKeyword()
        {
        }
        
        /// <summary>
        /// No-text constructor; the UsableUnusable value is cast to Keyword for the base.
        /// </summary>
        internal OraUsableUnusableKeyword(UsableUnusable kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }
        
        internal OraUsableUnusableKeyword(string text, UsableUnusable kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Implicit conversion through OraEmit.Instance.UsableUnusableKeyword, comments left at
        /// default.
        /// </summary>
        public static implicit operator OraUsableUnusableKeyword(UsableUnusable kind)
        {
            return OraEmit.Instance.UsableUnusableKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.UsableUnusableKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraUsableUnusableKeyword.nodeIndex;
            }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraUsableUnusableKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// Returns an instance from the private constructor without using ctx.
            /// </summary>
            protected override OraUsableUnusableKeyword CreateObject(SerializerContext ctx)
            {
                return new OraUsableUnusableKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return OraUsableUnusableKeyword.uniqueKey;
                }
            }
        }
    }
    
    /// <summary>
    /// Keyword node for a ValidateNoValidate kind with a protected bare constructor, so subclasses
    /// can call it too.
    /// </summary>
    public class OraValidateNoValidateKeyword : OraKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723781027245L;
        
        protected OraValidateNoValidateKeyword()
        {
        }
        
        internal OraValidateNoValidateKeyword(ValidateNoValidate kind, ref EmitMetadata md)
            : base((Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Keeps the supplied text with the kind for callers holding AtomMetadata.
        /// </summary>
        internal OraValidateNoValidateKeyword(string text, ValidateNoValidate kind, ref AtomMetadata md)
            : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Converts a ValidateNoValidate value through OraEmit.Instance.ValidateNoValidateKeyword
        /// with default(Comments).
        /// </summary>
        public static implicit operator OraValidateNoValidateKeyword(ValidateNoValidate kind)
        {
            return OraEmit.Instance.ValidateNoValidateKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.ValidateNoValidateKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return OraValidateNoValidateKeyword.nodeIndex;
            }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OraValidateNoValidateKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override OraValidateNoValidateKeyword CreateObject(SerializerContext ctx)
            {
                return new OraValidateNoValidateKeyword();
            }
            
            /// <summary>
            /// Reports this class's own constant as the serializer key, distinct from every other
            /// class in the file.
            /// </summary>
            public override long Key
            {
                get
                {
                    return OraValidateNoValidateKeyword.uniqueKey;
                }
            }
        }
    }
}
