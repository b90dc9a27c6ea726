/*
 * Models the trigger clause made of the On keyword, held by the SqlBaseTriggerOnClause base,
 * followed by the keyword member Database. Internal constructors reject a null On or Database
 * before the chained constructors pass On to the base and store Database here, while the error
 * constructors keep only a location or raw text. GetSlot, the Serializer and Replace all handle
 * the children in the order On then Database. Copies come from TSqlEmit, and
 * CopyBaseTriggerOnClause routes the base-class copy request to Copy. The nested Builder has no
 * editable members and either copies its origin or emits a new clause from its comments alone.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using MemberAccessor = Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlKeyword, Miberia.Transact.Sql.Ast.TSqlTriggerOnDatabaseClause.Builder>;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Nil = Zenletia.Common.Nil;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Represents the TSqlTriggerOnDatabaseClause:
    /// <code>
    /// TriggerOnDatabaseClause
    ///     : On [Database]
    /// </code>
    /// </summary>
    public class TSqlTriggerOnDatabaseClause : SqlBaseTriggerOnClause, ITSqlAst
    {
        #region Constants
        public new const string NodeName = "TriggerOnDatabaseClause";
        #endregion
        #region Members
        /// <summary>
        /// The After attribute names On, the inherited member that precedes Database.
        /// </summary>
        [Zenletia.Common.AST.Compound.After("On")]
        public readonly SqlKeyword Database;
        #endregion
        #region Constructors
        /// <summary>
        /// Validation runs inside the chained argument list. The conditional always passes on,
        /// because MemberValidation either throws or returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlTriggerOnDatabaseClause(SqlKeyword on, SqlKeyword database) : this(MemberValidation(on, database) ? on : null, database, 0) 
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword on, SqlKeyword database)
        {
            // On is checked first, so when both are null the exception names "On".
            var memberName = on is null ? "On" : database is null ? "Database" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(
                    memberName, "" + nameof(TSqlTriggerOnDatabaseClause) + " must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one. It hands On to
        /// the base and does no null check, and the Serializer creates nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTriggerOnDatabaseClause(SqlKeyword on, SqlKeyword database, int __filler) : base(on, 0) 
        {
            _ = InitToken;
            this.Database = database;
        }
        [ExcludeFromCodeCoverage]
        internal TSqlTriggerOnDatabaseClause(SqlKeyword on, SqlKeyword database, ref LocationInfo locationInfo) : this(
            ref locationInfo,
                MemberValidation(on, database) ? on : null,
                database)
        {
        }

        /// <summary>
        /// The base receives the location and On, and only Database is stored here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlTriggerOnDatabaseClause(
            ref LocationInfo locationInfo,
                SqlKeyword on,
                SqlKeyword database)
            : base(ref locationInfo, on)
        {
            _ = InitToken;
            this.Database = database;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTriggerOnDatabaseClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlTriggerOnDatabaseClause(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from a location alone, so On and Database are left unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlTriggerOnDatabaseClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlTriggerOnDatabaseClause(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        #endregion
        
        #region Properties
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.TriggerOnDatabaseClause;

        /// <summary>
        /// Slot 0 is the inherited On and slot 1 is Database. Any other index throws, matching the
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(On);
            if (index == 1) return slot.Fill(Database);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlTriggerOnDatabaseClause, TSqlTriggerOnDatabaseClause.Builder> Factory
        {
            // The factory is created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion
        
        #region Methods

        /// <summary>
        /// Lets code that holds the base type copy this clause through the typed Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlBaseTriggerOnClause CopyBaseTriggerOnClause(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }

        /// <summary>
        /// Emits a new clause from the same On and Database and records it with TrackCopy. No
        /// parameter lets the caller change a member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlTriggerOnDatabaseClause Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tsqltriggerondatabaseclause = TSqlEmit.Instance.CreateTriggerOnDatabaseClause(
                On,
                Database);
            this.TrackCopy(tsqltriggerondatabaseclause, trackerTokenSource);
            return tsqltriggerondatabaseclause;
        }

        /// <summary>
        /// Passes On and Database through the replacer context and emits a new clause from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateTriggerOnDatabaseClause(
                ctx.Apply(this.On),
                ctx.Apply(this.Database));
        }
        #endregion
        
        #region Services
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;
        #endregion
        
        #region Reflection
        static readonly Nil InitToken;

        static TSqlTriggerOnDatabaseClause()
        {
            TSqlTriggerOnDatabaseClause.InitToken = TSqlLanguageServices.InitToken;
            
        }
        #endregion
        #region Factory
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlTriggerOnDatabaseClause, TSqlTriggerOnDatabaseClause.Builder>
        {

            protected override TSqlTriggerOnDatabaseClause CreateErrorNode(
                ref LocationInfo location)
            {
                return new TSqlTriggerOnDatabaseClause(ref location);
            }

            protected override TSqlTriggerOnDatabaseClause CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new TSqlTriggerOnDatabaseClause(text);
            }

            public override TSqlTriggerOnDatabaseClause.Builder CreateBuilder(
                TSqlTriggerOnDatabaseClause node)
            {
                return new TSqlTriggerOnDatabaseClause.Builder(node);
            }
        }
        #endregion
        
        #region Serializer
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        const long uniqueKey = 639276723842432890L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlTriggerOnDatabaseClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes On and then Database, the order CreateObject reads them back.
            /// </summary>
            protected override void WriteChildren(TSqlTriggerOnDatabaseClause node, SerializerContext ctx)
            {
                ctx.Write(node.On);
                ctx.Write(node.Database);
            }

            protected override TSqlTriggerOnDatabaseClause CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read is On and the second is
                // Database. The filler constructor skips the null check.
                return new TSqlTriggerOnDatabaseClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }

        }
        #endregion
        #region Builder
		[ExcludeFromCodeCoverage]
		public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlTriggerOnDatabaseClause>
		{
			/// <summary>
			/// The builder declares no member fields of its own and relies on the origin, Comments
			/// and CopyTrackerToken from its base.
			/// </summary>
			public Builder(TSqlTriggerOnDatabaseClause origin = null) : base(origin)
			{
			}

			public override int TypeId => TSqlConstants.TriggerOnDatabaseClause;

			protected override TSqlTriggerOnDatabaseClause BuildImpl()
			{
				// With an origin, the built node is a tracked copy of it with the same On and
				// Database.
				if (Origin != null) return Origin.Copy(CopyTrackerToken);
				try
				{
					// Without an origin, the clause is emitted from the builder's Comments only.
					// An ArgumentNullException from the emitter becomes the missing-member
					// exception.
					return TSqlEmit.Instance.TriggerOnDatabaseClause(Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
		#endregion
    }
}
