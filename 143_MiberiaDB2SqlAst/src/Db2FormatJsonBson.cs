/*
 * Represents a DB2 node that pairs an SqlKeyword held in Format with a Db2JsonBsonKeyword, and
 * both are required. Internal constructors check both for null before chaining to protected
 * constructors that only assign, while the serializer and the error-node factory use the unchecked
 * ones. Copies and the nested Builder can change only Keyword. Format is always carried over from
 * the source node, and a from-scratch build passes just the keyword and comments to Db2Emit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using SymbolId = System.UInt64;

namespace Miberia.DB2.Sql.Ast {public class Db2FormatJsonBson : Db2Compound
        {

            /// <summary>
            /// Format fills slot 0 and Keyword fills slot 1, and the serializer writes them in that
            /// order; neither is optional.
            /// </summary>
            public readonly Miberia.AnsiSql.AST.SqlKeyword Format;
            public readonly Db2JsonBsonKeyword Keyword;
            
            public const string NodeName = "FormatJsonBson";

            /// <summary>
            /// Created on the first access of Factory and reused after that.
            /// </summary>
            private static NodeFactory factory;
            /// <summary>
            /// Serializer key for this node type.
            /// </summary>
            private const long uniqueKey = 639276723740539462L;

            /// <summary>
            /// MemberValidation runs in the this(...) argument list, so nulls are rejected before
            /// any field is set. It returns true or throws, so format always passes through
            /// unchanged.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal Db2FormatJsonBson(Miberia.AnsiSql.AST.SqlKeyword format, Db2JsonBsonKeyword keyword) :
                this(MemberValidation(format, keyword) ? format : null, keyword, 0)
            {
            }

            /// <summary>
            /// Checks Format before Keyword and names the first null member in the
            /// ArgumentNullException; when both are null, the name is Format.
            /// </summary>
            [ExcludeFromCodeCoverage]
            static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword format, Db2JsonBsonKeyword keyword)
            {
                var nullpropname =
                    format == null ? "Format" :
                    keyword == null ? "Keyword" :
                    null;
                
                if (nullpropname != null)
                    throw new ArgumentNullException(nullpropname, @"Db2FormatJsonBson must not contain null members.");
                return true;
            }
            
            /// <summary>
            /// Unchecked assignment used by the serializer; the int only selects this overload.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected Db2FormatJsonBson(Miberia.AnsiSql.AST.SqlKeyword format, Db2JsonBsonKeyword keyword, int __filler) 
                : base(0)
            {
                this.Format = format;
                this.Keyword = keyword;
            }

            /// <summary>
            /// Validated form that also records a source location, with isError false.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal Db2FormatJsonBson(Miberia.AnsiSql.AST.SqlKeyword format, Db2JsonBsonKeyword keyword, ref Zenletia.Common.AST.LocationInfo locationInfo) 
                : this(ref locationInfo, MemberValidation(format, keyword) ? format : null, keyword)
            {
            }
            
            [ExcludeFromCodeCoverage]
            protected Db2FormatJsonBson(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword format, Db2JsonBsonKeyword keyword) 
                : base(ref locationInfo, false)
            {
                this.Format = format;
                this.Keyword = keyword;
            }
            
            /// <summary>
            /// These constructors build nodes that leave Format and Keyword null. The ref-location
            /// constructor without a flag sets isError true, and NodeFactory uses it and the text
            /// form for error nodes.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected Db2FormatJsonBson(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) 
                : base(ref locationInfo, isError)
            {
            }
            
            [ExcludeFromCodeCoverage]
            protected internal Db2FormatJsonBson(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                : base(text)
            {
            }
            
            [ExcludeFromCodeCoverage]
            protected internal Db2FormatJsonBson(ref Zenletia.Common.AST.LocationInfo locationInfo) 
                : base(ref locationInfo, true)
            {
            }

            [ExcludeFromCodeCoverage]
            protected Db2FormatJsonBson(Zenletia.Common.AST.PlainAtom node)
                : base(node)
            {
            }

            [ExcludeFromCodeCoverage]
            protected override int AstType => Db2Constants.FormatJsonBson;

            /// <summary>
            /// Index 0 is Format and index 1 is Keyword; any other index throws, matching SlotCount
            /// 2.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
            {
                switch (index)
                {
                    case 0: return slot.Fill(this.Format);
                    case 1: return slot.Fill(this.Keyword);
                    default: throw new ArgumentException(@"Index out of bounds");
                }
            }

            [ExcludeFromCodeCoverage]
            protected override int SlotCount => 2;

            [ExcludeFromCodeCoverage]
            public static Zenletia.Common.AST.Factory<Db2FormatJsonBson, Builder> Factory => factory ?? (factory = new NodeFactory());
            
            /// <summary>
            /// Only Keyword can be replaced: a null argument keeps the current one, and Format is
            /// always copied from this node. The new node is registered through TrackCopy.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public Db2FormatJsonBson Copy(Db2JsonBsonKeyword keyword = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
            {
                var res = Db2Emit.Instance.CreateFormatJsonBson(this.Format, keyword ?? this.Keyword);
                TrackCopy(res, trackerTokenSource);
                return res;
            }
            
            /// <summary>
            /// Rebuilds the node from the replacer's result for Format and for Keyword.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            {
                return Db2Emit.Instance.CreateFormatJsonBson(ctx.Apply(this.Format), ctx.Apply(this.Keyword));
            }


            [ExcludeFromCodeCoverage]
            class NodeFactory : Zenletia.Common.AST.Factory<Db2FormatJsonBson, Builder>
            {
                protected override Db2FormatJsonBson CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
                {
                    return new Db2FormatJsonBson(ref location);
                }

                protected override Db2FormatJsonBson CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
                {
                    return new Db2FormatJsonBson(text);
                }
                
                public override Builder CreateBuilder(Db2FormatJsonBson node)
                {
                    return new Builder(node);
                }
            }

            [ExcludeFromCodeCoverage]
            [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
            internal class Serializer : CompoundSerializer<Db2FormatJsonBson>
            {
                public override long Key => uniqueKey;

                /// <summary>
                /// Writes Format, then Keyword; CreateObject reads them in the same order and uses
                /// the unchecked constructor, so no null check runs on read.
                /// </summary>
                protected override void WriteChildren(Db2FormatJsonBson node, SerializerContext ctx)
                {
                    ctx.Write(node.Format);
                    ctx.Write(node.Keyword);
                }

                protected override Db2FormatJsonBson CreateObject(SerializerContext ctx)
                {
                    return new Db2FormatJsonBson((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Db2JsonBsonKeyword)ctx.Read(), 0);;
                }
            }

            /// <summary>
            /// Exposes only Keyword. Format comes from the origin on Copy and is not passed to
            /// Db2Emit when no origin is set.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public new class Builder : CompoundBuilder<Db2FormatJsonBson>
            {
	            Db2JsonBsonKeyword keyword = null;

                public Builder(Db2FormatJsonBson origin = null) : base(origin)
                {
                    if (origin == null)
                        return;

                    this.keyword = origin.Keyword;
                }

                public override int TypeId => Db2Constants.FormatJsonBson;

                
                public Db2JsonBsonKeyword Keyword {
                    get => this.keyword;
                    set 
                    {
                        // Null is refused only when there is no origin; with an origin, null
                        // reaches Copy and keeps the origin's keyword.
                        if (this.Origin == null && value == null)
                            throw new System.ArgumentNullException(nameof(value), $"{nameof(this.Keyword)} value can't be null.");
                        this.keyword = value;
                        this.SetModified();
                    }
                }

                /// <summary>
                /// With an origin, the build is a Copy that carries the copy tracker token.
                /// Otherwise Db2Emit.FormatJsonBson receives the keyword and comments, and an
                /// ArgumentNullException from it becomes the builder's missing-member exception.
                /// </summary>
                protected override Db2FormatJsonBson BuildImpl()
                {
                    if (this.Origin != null)
                        return this.Origin.Copy(this.keyword, this.CopyTrackerToken);

                    try
                    { 
                        return Db2Emit.Instance.FormatJsonBson(this.keyword, base.Comments);
                    }
                    catch (System.ArgumentNullException nullex)
                    {
                        throw this.GetMissingMemberException(nullex);
                    }
                }
            }
        }
}
