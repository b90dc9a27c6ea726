/*
 * Models a parenthesized, comma-separated list of session setting arguments as an immutable syntax
 * node with three children: an opening punctuator, the argument sequence and a closing punctuator.
 * Nodes come from several places: validating constructors, error constructors that leave the
 * children null, the serializer, or the Builder. The Builder either copies an origin node through
 * Copy or asks TSqlEmit to create a fresh node. Tree traversal reads the children through GetSlot
 * in the fixed order Lpar, SessionSettings, Rpar, and serialization writes and reads them in that
 * same order.
 */
#nullable disable
#pragma warning disable
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;





namespace Miberia.Transact.Sql.Ast {
    /// <summary>
    /// This class represents a SQL Server session settings node.
    /// </summary>
    public class TSqlSessionSettings : SqlCompound {
        /// <summary>
        /// Node name.
        /// </summary>
        public const string NodeName = "SessionSettings";

        /// <summary>
        /// This node's direct children: <see cref="Lpar"/>, <see cref="SessionSettings"/> and <see cref="Rpar"/>.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// This node's direct children: <see cref="Lpar"/>, <see cref="SessionSettings"/> and <see cref="Rpar"/>.
        /// </summary>
        public readonly Sequence<TSqlSessionSettingsArgument, SqlComma> SessionSettings;
        /// <summary>
        /// This node's direct children: <see cref="Lpar"/>, <see cref="SessionSettings"/> and <see cref="Rpar"/>.
        /// </summary>
        public readonly SqlPunctuator Rpar;



        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// any base construction happens. The call either throws or returns true, so lpar is always
        /// passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSessionSettings(SqlPunctuator lpar, Sequence<TSqlSessionSettingsArgument, SqlComma> sessionSettings, SqlPunctuator rpar)
            : this(MemberValidation(lpar, sessionSettings, rpar) ? lpar : null, sessionSettings, rpar, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<TSqlSessionSettingsArgument, SqlComma> sessionSettings, SqlPunctuator rpar) {
            // The first null child in declaration order decides the reported name, so with lpar
            // and rpar both null only "Lpar" is reported. A null sequence is reported under
            // NodeName, whose value is "SessionSettings".
            string __memberName = null == lpar ? "Lpar"
                                : null == sessionSettings ? NodeName
                                : null == rpar ? "Rpar" : null;
            if (__memberName != null)
                throw new ArgumentNullException(paramName: __memberName, message: "TSqlSessionSettings must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one. This
        /// constructor stores the children without null checks, and the serializer calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSessionSettings(SqlPunctuator lpar, Sequence<TSqlSessionSettingsArgument, SqlComma> sessionSettings, SqlPunctuator rpar, int __filler)
          : base(0) {
            // Reading the static field forces the type's static initializer, which reads
            // TSqlLanguageServices.InitToken, to have run before the node is built.
            _ = InitToken;
            this.Lpar = lpar;
            this.SessionSettings = sessionSettings;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlSessionSettings(SqlPunctuator lpar, Sequence<TSqlSessionSettingsArgument, SqlComma> sessionSettings, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, sessionSettings, rpar) ? lpar : null, sessionSettings, rpar) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSessionSettings(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<TSqlSessionSettingsArgument, SqlComma> sessionSettings, SqlPunctuator rpar)
          : base(ref locationInfo, false) {
            _ = InitToken;
            this.Lpar = lpar;
            this.SessionSettings = sessionSettings;
            this.Rpar = rpar;
        }

        /// <summary>
        /// This error-node constructor and the three after it never assign Lpar, SessionSettings or
        /// Rpar, so on such nodes all three children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSessionSettings(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlSessionSettings(Sequence<PlainAtom> text)
          : base(text) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlSessionSettings(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSessionSettings(PlainAtom node)
          : base(node) {
            _ = InitToken;
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.SessionSettings; } }

        /// <summary>
        /// Indexes 0 and 2 fill the slot with a punctuator, while index 1 hands the slot to the
        /// sequence, which fills it itself. Any index outside 0 to 2 throws, matching SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Lpar);
                case 1: return SessionSettings.Fill(ref slot);
                case 2: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }



        #region Factory management

        /// <summary>
        /// Created on first access of Factory; later accesses return the same instance.
        /// </summary>
        static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public new static Factory<TSqlSessionSettings, Builder> Factory {
            get { return factory??(factory = new NodeFactory()); }
        }

        /// <summary>
        /// Supplies error nodes through the error constructors, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSessionSettings, Builder> {
            protected override TSqlSessionSettings CreateErrorNode(ref LocationInfo location) {
                return new TSqlSessionSettings(ref location);
            }

            protected override TSqlSessionSettings CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlSessionSettings(text);
            }

            public override Builder CreateBuilder(TSqlSessionSettings node) {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization support

        /// <summary>
        /// Exported under ISerializerDelegate so it can be found through composition; Key
        /// identifies this node type in serialized data.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlSessionSettings> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// This write order must match the read order in CreateObject: Lpar, the sequence, then
            /// Rpar.
            /// </summary>
            protected override void WriteChildren(TSqlSessionSettings node, SerializerContext ctx) {
                ctx.Write(node.Lpar);
                node.SessionSettings.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override TSqlSessionSettings CreateObject(SerializerContext ctx) {
                // Uses the unchecked constructor, so the children read back are stored without
                // MemberValidation's null checks.
                return new TSqlSessionSettings((SqlPunctuator)ctx.Read(), Sequence<TSqlSessionSettingsArgument, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723842569742L;

        #endregion


        #region IBuilder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSessionSettings> {
            /// <summary>
            /// Holds the origin's sequence, or null when the builder has no origin.
            /// </summary>
            Sequence<TSqlSessionSettingsArgument, SqlComma> sessionSettings;

            public Builder(TSqlSessionSettings origin = null)
              : base(origin) {
                if (null != origin) {
                    sessionSettings = origin.SessionSettings;
                }
            }

            public override int TypeId { 
                get { return TSqlConstants.SessionSettings; }
            }

            SequenceBuilder<TSqlSessionSettingsArgument, SqlComma> sessionSettingsBuilder;
            public SequenceBuilder<TSqlSessionSettingsArgument, SqlComma> SessionSettingsBuilder {
                // Created from the current sessionSettings on first access. Once it exists,
                // BuildImpl uses its output in preference to sessionSettings.
                get { return sessionSettingsBuilder??(sessionSettingsBuilder = CreateSequenceBuilder(sessionSettings)); }
            }

            public Sequence<TSqlSessionSettingsArgument, SqlComma> SessionSettings {
                get { return sessionSettings; }
                set { 
                    sessionSettings = value;
                    SetModified();
                    // Dropping the sequence builder makes the newly assigned sequence the one
                    // BuildImpl uses; otherwise output from an older builder would take precedence
                    // over it.
                    sessionSettingsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, only the sequence can change, and Lpar and Rpar come from the origin
            /// through Copy. Without one, TSqlEmit creates the node with the builder's comments,
            /// and a null-argument failure is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override TSqlSessionSettings BuildImpl() {
                if (null != Origin) {
                    return Origin.Copy(sessionSettingsBuilder?.Build()??sessionSettings, CopyTrackerToken);
                }
                else try {
                    return TSqlEmit.Instance.SessionSettings(sessionSettingsBuilder?.Build()??sessionSettings, Comments);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion


        #region Specific node functionality
        
        /// <summary>
        /// A null argument keeps the current sequence, so Copy() yields a new node with the same
        /// three children; Lpar and Rpar are always reused. The copy and the optional token source
        /// are then passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSessionSettings Copy(Sequence<TSqlSessionSettingsArgument, SqlComma> sessionSettings = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            TSqlSessionSettings r = TSqlEmit.Instance.CreateSessionSettings(Lpar, sessionSettings??SessionSettings, Rpar);
            TrackCopy(r, trackerTokenSource);
            return r;
        }
       
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Rebuilds the node from each child after the replacer context has been applied to it,
            // keeping the child order.
            return TSqlEmit.Instance.CreateSessionSettings(ctx.Apply(Lpar), ctx.Apply(SessionSettings), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
        #endregion           

        static readonly Nil InitToken = TSqlLanguageServices.InitToken;
    }
}
