/*
 * Represents a parsed in-line length clause as a compound node with three children: two keywords
 * and a literal whose text `GetLength` parses as a long. The internal constructors check all three
 * members for null before handing off to protected constructors that store them. The error-node
 * constructors store no members at all. `GetSlot`, the nested `Serializer` and `Replace` all visit
 * the children in the same order: `Inline`, `Length`, `LengthValue`. `Copy`, `Replace` and the
 * `Builder` create new nodes through `TdEmit`, and the `Builder` tracks only the literal.
 */
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdInLineLength : SqlCompound, IT12DataAst
    {
        #region Members
        public readonly SqlKeyword Inline;
        public readonly SqlKeyword Length;
        public readonly SqlLiteral LengthValue;
        #endregion members
                       
        /// <summary>
        /// Returns -1 when the literal text is not a valid long, for example "abc" or a number
        /// beyond the long range; "1024" gives 1024. A literal reading "-1" also returns -1.
        /// </summary>
        public long GetLength()
        {
            if (!long.TryParse(LengthValue.Text, out long result))
            {
                return -1;
            }
                
            return result;
        }
        
        public const string NodeName = "InLineLength";
        
        /// <summary>
        /// Initializes an instance of TdInLineLength
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdInLineLength(SqlKeyword inline, SqlKeyword length, SqlLiteral lengthValue)
            : this(MemberValidation(inline, length, lengthValue) ? inline : default, length, lengthValue, 0)
        {
        }
        
        /// <summary>
        /// Returns true so it can sit inside a constructor initializer's conditional and run before
        /// the delegated constructor. On a null member it throws instead.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword inline, SqlKeyword length, SqlLiteral lengthValue)
        {
            // Checks the members in declaration order, so only the first null one is named; with
            // length and lengthValue both null the error names `Length`.
            var error = (inline == default) ? nameof(Inline) :
                        (length == default) ? nameof(Length) :
                        (lengthValue == default) ? nameof(LengthValue) :
                        default(string);
            
            if (error != default)
            {
                throw new System.ArgumentNullException(error, $"{nameof(TdInLineLength)} must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only gives this constructor a signature distinct from the
        /// validating internal one. It does no null checks, which is why the serializer's
        /// `CreateObject` calls it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdInLineLength(SqlKeyword inline, SqlKeyword length, SqlLiteral lengthValue, int __filler)
			: base(0)
        {
            // Reading the static field forces the class's static initializer, which fetches
            // `TdLanguageServices.InitToken`, to run before any node is set up.
            _ = InitToken;
            Inline = inline;
            Length = length;
            LengthValue = lengthValue;
        }
        
        /// <summary>
        /// Runs the same null validation as the first internal constructor, then delegates and
        /// records the source location as a non-error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdInLineLength(SqlKeyword inline, SqlKeyword length, SqlLiteral lengthValue, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(inline, length, lengthValue) ? inline : default, length, lengthValue)
        {
        }
                     
        /// <summary>
        /// Stores the members with their location, passing `false` so the base does not mark the
        /// node as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdInLineLength(ref LocationInfo locationInfo, SqlKeyword inline, SqlKeyword length, SqlLiteral lengthValue)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Inline = inline;
            Length = length;
            LengthValue = lengthValue;
        }

        /// <summary>
        /// Stores no members; all three fields stay null whatever `isError` is.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdInLineLength(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
        {
            _ = InitToken;
		}

        /// <summary>
        /// Builds an error node from raw text; `NodeFactory` uses it, and the member fields stay
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdInLineLength(Sequence<PlainAtom> text)
			: base(text)
        {
            _ = InitToken;
		}

        /// <summary>
        /// Error node at a location with no members, used by `NodeFactory.CreateErrorNode`.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdInLineLength(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
        {
            _ = InitToken;
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdInLineLength(PlainAtom node)
			: base(node)
        {
            _ = InitToken;
		}
        
        /// <summary>
        /// `TdConstants.InLineLength` is also the `Builder`'s `TypeId`, so the node and its builder
        /// report the same type.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.InLineLength;
        
        /// <summary>
        /// Index 0 is `Inline`, 1 is `Length` and 2 is `LengthValue`, matching `SlotCount` 3. Any
        /// other index, negative included, throws `ArgumentException`.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Inline);
                case 1:
                    return slot.Fill(Length);
                case 2:
                    return slot.Fill(LengthValue);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        
        /// <summary>
        /// Exported through MEF as an `ISerializerDelegate` and keyed by `uniqueKey`.
        /// `WriteChildren` and `CreateObject` must keep the same child order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdInLineLength>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(TdInLineLength node, SerializerContext ctx)
            {
                ctx.Write(node.Inline);
                ctx.Write(node.Length);
                ctx.Write(node.LengthValue);
            }
                        
            protected override TdInLineLength CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads return the children in
                // the order they were written.
                return new TdInLineLength((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlLiteral) ctx.Read(), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdInLineLength, TdInLineLength.Builder>
        {
            protected override TdInLineLength CreateErrorNode(ref LocationInfo location)
            {
                return new TdInLineLength(ref location);
            }

            protected override TdInLineLength CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdInLineLength(text);
            }
            
            public override TdInLineLength.Builder CreateBuilder(TdInLineLength node)
			{
				return new TdInLineLength.Builder(node);
			}
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdInLineLength, TdInLineLength.Builder> Factory
        {
            // Creates the factory on first access and returns the same instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null `lengthValue` keeps the current literal, so `Copy` cannot clear it; both keywords
        /// are always reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdInLineLength Copy(SqlLiteral lengthValue = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateInLineLength(Inline, Length, lengthValue == null ? LengthValue : lengthValue);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Runs each child through the replacer context and builds a new node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateInLineLength(ctx.Apply(Inline), ctx.Apply(Length), ctx.Apply(LengthValue));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        /// <summary>
        /// Holds only the literal; the two keywords come from the origin node when copying, or from
        /// `TdEmit` when building fresh.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdInLineLength>
        {
            #region Builder-private-members
            SqlLiteral lengthValue;
            #endregion builder-private-members

            #region Builder-members
            /// <summary>
            /// Returns the AST type for this builder
            /// </summary>
            public override int TypeId => TdConstants.InLineLength;
            
            public Builder(TdInLineLength origin = default)
				: base(origin)
            {
                if (origin != default)
                {
                    lengthValue = origin.LengthValue;
                }
            }

            /// <summary>
            /// Gets or sets the value for the member <c>lengthValue</c>
            /// </summary>
			public SqlLiteral LengthValue
            {
                set
                {
                    // Null is rejected only when there is no origin, because with an origin
                    // `BuildImpl`'s `Copy` falls back to the origin's literal.
                    if (Origin == default && value == default)
                    {
                        throw new System.ArgumentNullException("value", "LengthValue value can't be null.");
                    }
                    lengthValue = value;
                    SetModified();
                }
                get
                {
                    return lengthValue;
                }
            }

            /// <summary>
            /// With an origin, copies it with the current literal and the copy-tracking token.
            /// Otherwise it builds a new node from the literal and the builder's `Comments`, and
            /// any `ArgumentNullException` is turned into a missing-member exception.
            /// </summary>
            protected override TdInLineLength BuildImpl()
            {
                if (Origin != default)
                {
                    return Origin.Copy(lengthValue, CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.InLineLength (lengthValue, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion builder-members
        
        }
        #region Class members
        /// <summary>
        /// Node type key for search optimization
        /// </summary>
        const long uniqueKey = 639276723624383327;
        
        static readonly Zenletia.Common.Nil InitToken = TdLanguageServices.InitToken;
        
        /// <summary>
        /// Assigned lazily by the `Factory` getter.
        /// </summary>
        static NodeFactory factory;
        #endregion class members
    }
}
