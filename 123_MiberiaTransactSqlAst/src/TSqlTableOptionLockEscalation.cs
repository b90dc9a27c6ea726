/*
 * Represents the T-SQL LOCK_ESCALATION table option as an immutable syntax-tree node with three
 * children: the keyword, the equals operator and the AUTO/DISABLE/TABLE method keyword. Nodes come
 * from four paths: the validating internal constructors, the Serializer's CreateObject,
 * NodeFactory for error nodes, and the Builder. With an origin node, the Builder goes through
 * Copy; without one, it calls TSqlEmit.Instance.TableOptionLockEscalation. GetSlot, WriteChildren
 * and CreateObject all use the same child order (keyword, operator, method keyword), so these
 * three members must be changed together.
 */
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Sql Node for Table Option LockEscalation
    /// </summary>
    public class TSqlTableOptionLockEscalation : TSqlTableOption
    {
        #region Node Properties

        /// <summary>
        /// The LOCK_ESCALATION keyword.
        /// </summary>
        public readonly TSqlKeyword Lock_Escalation;

        /// <summary>
        /// The equals sign.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlOperator Equals;

        /// <summary>
        /// The AUTO/DISABLE/TABLE keyword.
        /// </summary>
        public readonly TSqlLockEscalationMethodKeyword LockEscalationMethodKeyword;

        #endregion
        public const string NodeName = "TableOptionLockEscalation";

        #region Factory
        /// <summary>The factory that defines how to create a new node and its builder.</summary>
        private static NodeFactory factory;

        /// <summary>
        /// Gets the factory object that defines how to create a new node and its builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlTableOptionLockEscalation, Builder> Factory
        {
            get
            {
                // Created on first read and reused afterwards. NodeFactory has no fields, so every
                // instance behaves the same.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// The factory class to create a node and its builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlTableOptionLockEscalation, Builder>
        {
            /// <summary>
            /// Error node for a source location: the location-only constructor passes isError true
            /// to the base and leaves all three child fields null.
            /// </summary>
            protected override TSqlTableOptionLockEscalation CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlTableOptionLockEscalation(ref location);
            }

            /// <summary>
            /// Error node built from raw text atoms; none of the child fields are set.
            /// </summary>
            protected override TSqlTableOptionLockEscalation CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TSqlTableOptionLockEscalation(text);
            }

            /// <summary>
            /// The node becomes the builder's origin, so building produces a modified copy of it
            /// rather than a fresh node.
            /// </summary>
            public override Builder CreateBuilder(TSqlTableOptionLockEscalation node)
            {
                return new Builder(node);
            }
        } // NodeFactory
        #endregion

        /// <summary>
        /// Serializer.Key returns this value to tag serialized data as this node type.
        /// </summary>
        private const long uniqueKey = 639276723842083963L;

        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the chaining expression, so a null child throws before any
        /// base constructor runs. It returns true when it does not throw, so lock_Escalation passes
        /// through unchanged. The trailing 0 picks the unvalidated filler overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlTableOptionLockEscalation(TSqlKeyword lock_Escalation, Miberia.AnsiSql.AST.SqlOperator equals, TSqlLockEscalationMethodKeyword lockEscalationMethodKeyword)
            : this(MemberValidation(lock_Escalation, equals, lockEscalationMethodKeyword) ? lock_Escalation : default(TSqlKeyword), equals, lockEscalationMethodKeyword, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static private bool MemberValidation(TSqlKeyword lock_Escalation, Miberia.AnsiSql.AST.SqlOperator equals, TSqlLockEscalationMethodKeyword lockEscalationMethodKeyword)
        {
            // Checks the members in declaration order and names only the first null one. For
            // example, if both equals and lockEscalationMethodKeyword are null, the exception
            // reports "Equals".
            var nullException = lock_Escalation is null ? nameof(Lock_Escalation) :
                                equals is null ? nameof(Equals) :
                                lockEscalationMethodKeyword is null ? nameof(LockEscalationMethodKeyword) :
                                default;
            // The default of string is null, so this branch runs only when one of the three checks
            // matched.
            if (nullException != default)
            {
                throw new System.ArgumentNullException(nullException, $"{nameof(TSqlTableOptionLockEscalation)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The __filler argument exists only to give this overload a different signature from the
        /// validating one. It does no null checks, and the Serializer calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlTableOptionLockEscalation(TSqlKeyword lock_Escalation, Miberia.AnsiSql.AST.SqlOperator equals, TSqlLockEscalationMethodKeyword lockEscalationMethodKeyword, int __filler)
            : base(0)
        {
            Lock_Escalation = lock_Escalation;;
            Equals = equals;;
            LockEscalationMethodKeyword = lockEscalationMethodKeyword;;
        }
        /// <summary>
        /// Same validation as the location-free constructor, but it also records where the node
        /// sits in the source. The location comes first in the chained call to select the protected
        /// overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TSqlTableOptionLockEscalation(TSqlKeyword lock_Escalation, Miberia.AnsiSql.AST.SqlOperator equals, TSqlLockEscalationMethodKeyword lockEscalationMethodKeyword, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lock_Escalation, equals, lockEscalationMethodKeyword) ? lock_Escalation : default(TSqlKeyword), equals, lockEscalationMethodKeyword)
        {
        }

        /// <summary>
        /// Passes false as the error flag, so the base treats this as a normal node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlTableOptionLockEscalation(ref Zenletia.Common.AST.LocationInfo locationInfo, TSqlKeyword lock_Escalation, Miberia.AnsiSql.AST.SqlOperator equals, TSqlLockEscalationMethodKeyword lockEscalationMethodKeyword)
            : base(ref locationInfo, false)
        {
            Lock_Escalation = lock_Escalation;;
            Equals = equals;;
            LockEscalationMethodKeyword = lockEscalationMethodKeyword;;
        }

        /// <summary>
        /// Lets derived types choose the error flag; the child fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlTableOptionLockEscalation(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node path used by NodeFactory for text input.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlTableOptionLockEscalation(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// The error flag is fixed to true, and no children are stored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TSqlTableOptionLockEscalation(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single plain atom; the three child fields stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TSqlTableOptionLockEscalation(Zenletia.Common.AST.PlainAtom node)
        : base(node)
        {
        }
        #endregion

        #region AstNode Overrides

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Same identifier that Builder.TypeId returns, which ties the node and its builder
                // to one kind.
                return TSqlConstants.TableOptionLockEscalation;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // The indexes follow source order: 0 is LOCK_ESCALATION, 1 is "=", and 2 is the method
            // keyword. Any other index throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Lock_Escalation);
                case 1: return slot.Fill(Equals);
                case 2: return slot.Fill(LockEscalationMethodKeyword);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases GetSlot handles.
                return 3;
            }
        }

        #endregion

        #region Copy
        /// <summary>
        /// Only the method keyword can be replaced; the keyword and equals operator are reused as
        /// they are. Passing null (the default) keeps the current method keyword, so Copy() with no
        /// arguments gives an equal node that TrackCopy then records against this one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TSqlTableOptionLockEscalation Copy(TSqlLockEscalationMethodKeyword lockEscalationMethodKeyword = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateTableOptionLockEscalation(Lock_Escalation, Equals, lockEscalationMethodKeyword ?? LockEscalationMethodKeyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion
        #region Replace
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child is passed through ctx.Apply, and a new node is built from the results.
            return TSqlEmit.Instance.CreateTableOptionLockEscalation(ctx.Apply(Lock_Escalation), ctx.Apply(Equals), ctx.Apply(LockEscalationMethodKeyword));
        }

        #endregion
        #region Serialization
        /// <summary>
        /// The serializer delegate to store/load an instance.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlTableOptionLockEscalation>
        {
            public override long Key
            {
                get { return TSqlTableOptionLockEscalation.uniqueKey; }
            }
            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlTableOptionLockEscalation node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lock_Escalation);
                ctx.Write(node.Equals);
                ctx.Write(node.LockEscalationMethodKeyword);
            }
            protected override TSqlTableOptionLockEscalation CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the three children back in write order and casts each one, so a child of
                // the wrong type raises InvalidCastException. It uses the filler constructor, so
                // null children are not rejected here.
                return new TSqlTableOptionLockEscalation((TSqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), (TSqlLockEscalationMethodKeyword)ctx.Read(), 0);
            }
        } // Serializer
        #endregion
        #region Builder
        /// <summary>
        /// The builder class to construct this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlTableOptionLockEscalation>
        {
            /// <summary>
            /// With an origin, the one editable field is seeded from it. Without one, the field
            /// starts null and must be set before BuildImpl succeeds.
            /// </summary>
            public Builder(TSqlTableOptionLockEscalation origin= null)
                : base(origin)
            {
                if (origin is not null)
                {
                    lockEscalationMethodKeyword = origin.LockEscalationMethodKeyword;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.TableOptionLockEscalation;
                }
            }

            #region Properties

            /// <summary>
            /// The AUTO/DISABLE/TABLE keyword.
            /// </summary>
            private TSqlLockEscalationMethodKeyword lockEscalationMethodKeyword;

            /// <summary>
            /// The AUTO/DISABLE/TABLE keyword.
            /// </summary>
            public TSqlLockEscalationMethodKeyword LockEscalationMethodKeyword
            {
                get
                {
                    return this.lockEscalationMethodKeyword;
                }
                set
                {
                    // Null is accepted while editing an origin, because Copy treats a null keyword
                    // as "keep the origin's". A builder without an origin rejects null at once.
                    if (Origin is null && value is null)
                    {
                        throw new System.ArgumentNullException("value", "LockEscalationMethodKeyword value can't be null.");
                    }
                    lockEscalationMethodKeyword = value;
                    // Records that the builder holds changes.
                    SetModified();
                }
            }

            #endregion

            protected override TSqlTableOptionLockEscalation BuildImpl()
            {
                if (Origin is not null)
                {
                    // Builds a copy of the origin with the current keyword, which is still the
                    // origin's own unless it was reassigned, and passes CopyTrackerToken so the
                    // copy is tracked.
                    return Origin.Copy(lockEscalationMethodKeyword, CopyTrackerToken);
                }

                try
                {
                    // The builder holds no LOCK_ESCALATION keyword or equals sign, so only the
                    // method keyword and the collected Comments are passed.
                    return TSqlEmit.Instance.TableOptionLockEscalation(lockEscalationMethodKeyword, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // A null argument, for example a method keyword that was never set, is turned
                    // into the builder's missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        } //Builder
        #endregion
    } // TSqlTableOptionLockEscalation
} // namespace Miberia.Transact.Sql.Ast
