/*
 * Represents a DB2 tablespace database option, the DATABASE keyword followed by a database name,
 * as an immutable syntax-tree node with two required children. The internal constructors reject a
 * null member before assigning anything, while the filler constructor used by deserialization
 * assigns without checks. GetSlot, Replace and the Serializer all handle Database first and
 * DatabaseName second. The Builder tracks only DatabaseName and either copies an origin node,
 * which keeps the origin's DATABASE keyword, or creates a new node through Db2Emit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    ///  DB2 specific node
    /// </summary>
    public class Db2TablespaceDatabaseOption : Db2Compound
    {
        /// <summary>
        ///  DB2 specific node
        /// </summary>
        public readonly SqlKeyword Database;

        /// <summary>
        ///  DB2 specific node
        /// </summary>
        public readonly SqlName DatabaseName;

        /// <summary>
        /// Node name constant for this option type.
        /// </summary>
        public const string NodeName = "TablespaceDatabaseOption";

        #region Constructors

        /// <summary>
        /// Runs MemberValidation inside the this(...) argument list, so a null member throws before
        /// any field is assigned. The ternary always yields database, because the check either
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2TablespaceDatabaseOption(SqlKeyword database, SqlName databaseName)
            : this(
                MemberValidation(database, databaseName) ? database : null,
                databaseName,
                0
            )
        {
        }

        /// <summary>
        /// Database is tested first: if both members are null, the exception names "Database".
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword database, SqlName databaseName) =>
            (database is null ? "Database" : databaseName is null ? "DatabaseName" : null) is string argName
                ? throw new ArgumentNullException(argName, $"Db2TablespaceDatabaseOption must not contain null members.")
                : true;

        #region Emit methods
        // These internal constructors are generated for special use in the generated emit methods.
        // Use it carefully, since no validation is done here.

        /// <summary>
        /// Internal constructor used from Emit<br/>
        /// 
        ///  DB2 specific node
        /// </summary>
        #pragma warning disable IDE0060 // remove unused parameter
        [ExcludeFromCodeCoverage]
        protected Db2TablespaceDatabaseOption(SqlKeyword database, SqlName databaseName, int __filler)
        #pragma warning restore IDE0060 // remove unused parameter
            : base(0)
        {
            
            // No checks here, so a caller that skips MemberValidation can leave either member
            // null.
            Database = database;
            DatabaseName = databaseName;
        }
        #endregion
        /// <summary>
        /// Checks the members like the constructor above, but keeps the source location by chaining
        /// to the located constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2TablespaceDatabaseOption(SqlKeyword database, SqlName databaseName, ref LocationInfo locationInfo)
            :this(
                ref locationInfo,
                MemberValidation(database, databaseName) ? database : null,
                databaseName
            )
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2TablespaceDatabaseOption(ref LocationInfo locationInfo, SqlKeyword database, SqlName databaseName)
            : base(ref locationInfo, false)
        {
            
            Database = database;
            DatabaseName = databaseName;
        }

        /// <summary>
        /// Lets a subclass choose the error flag; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2TablespaceDatabaseOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Error-node form holding raw, unparsed text; the members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2TablespaceDatabaseOption(Sequence<PlainAtom> text)
            : base(text)
        {
            
        }

        /// <summary>
        /// Always flags the node as an error and keeps only its location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2TablespaceDatabaseOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
            
        }
        #endregion

        /// <summary>
        /// Wraps a single plain atom; Database and DatabaseName are not set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2TablespaceDatabaseOption(PlainAtom node)
            : base(node)
        {
            
        }

        #region Properties

        /// <summary>
        /// Same Db2Constants id as Builder.TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.TablespaceDatabaseOption;

        /// <summary>
        /// Index 0 is the DATABASE keyword and index 1 is the name; anything else throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => slot.Fill(Database),
                1 => slot.Fill(DatabaseName),
                _ => throw new ArgumentException("Index out of bounds")
            };

        /// <summary>
        /// Must match the two cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion

        #region Factory methods

        /// <summary>
        /// DB2TablespaceDatabaseOption Factory method
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2TablespaceDatabaseOption, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Built on the first read of Factory and then cached.
        /// </summary>
        static NodeFactory factory;

        /// <summary>
        /// Makes error nodes from a location or raw text, and builders that start from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2TablespaceDatabaseOption, Builder>
        {
            protected override Db2TablespaceDatabaseOption CreateErrorNode(ref LocationInfo location) => new Db2TablespaceDatabaseOption(ref location);
            protected override Db2TablespaceDatabaseOption CreateErrorNode(Sequence<PlainAtom> text) => new Db2TablespaceDatabaseOption(text);

            public override Builder CreateBuilder(Db2TablespaceDatabaseOption node) => new Builder(node);
        }
        #endregion

        /// <summary>
        /// Only the name can be replaced; the DATABASE keyword is always reused, and a null name
        /// keeps the current one. Example: Copy() with no arguments produces an equal node, still
        /// passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2TablespaceDatabaseOption Copy(SqlName databaseName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = Db2Emit.Instance.CreateTablespaceDatabaseOption(Database, databaseName ?? DatabaseName);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Applies the replacer to both children in slot order and rebuilds through Db2Emit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            Db2Emit.Instance.CreateTablespaceDatabaseOption(
                ctx.Apply(Database),
                ctx.Apply(DatabaseName));

        #region Serialization

        /// <summary>
        /// MEF export, so the serializer is registered as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2TablespaceDatabaseOption>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Fixed key returned by Key for this serializer type.
            /// </summary>
            const long uniqueKey = 639276723740203540L;

            /// <summary>
            /// Writes Database then DatabaseName; CreateObject must read them back in that order.
            /// </summary>
            protected override void WriteChildren(Db2TablespaceDatabaseOption node, SerializerContext ctx)
            {
                ctx.Write(node.Database);
                ctx.Write(node.DatabaseName);
            }

            /// <summary>
            /// Uses the filler constructor, so deserialized members skip MemberValidation.
            /// </summary>
            protected override Db2TablespaceDatabaseOption CreateObject(SerializerContext ctx) =>
                new Db2TablespaceDatabaseOption((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
        }
        #endregion

        #region Builder
        /// <summary>
        /// Builder for Db2TablespaceDatabaseOption
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2TablespaceDatabaseOption>
        {
            public Builder(Db2TablespaceDatabaseOption origin = null)
                : base(origin)
            {
                // Only the name is carried over; the keyword comes from the origin later through
                // Copy.
                if (!(origin is null))
                {
                    // Assigns Value directly, not through the DatabaseName setter, so the setter's
                    // null check and its SetValue call with this builder are not used.
                    databaseName.Value = origin.DatabaseName;
                }
            }
            public override int TypeId => Db2Constants.TablespaceDatabaseOption;

            #region members

            /// <summary>
            /// Holds either a plain value or an attached builder for the name.
            /// </summary>
            Member<SqlName> databaseName;
            /// <summary>
            ///  DB2 specific node
            /// </summary>
            public SqlName DatabaseName
            {
                get => databaseName.Value;
                // Null is rejected at once, so a builder can never hold a null name set through
                // this property.
                set => databaseName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DatabaseName value can't be null."), this);
            }

            /// <summary>
            /// Gets a builder of the requested type for the name member from the given factory, so
            /// the name can be edited in place.
            /// </summary>
            public TBuilder GetDatabaseNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref databaseName);

            /// <summary>
            /// Attaches a child builder whose result becomes the name when this builder is built.
            /// </summary>
            public void SetDatabaseNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
                => databaseName.SetBuilder(builder, this);

            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// this builder's member itself.
            /// </summary>
            public MemberProxy<SqlName> GetDatabaseNameSlot()
                => CreateMemberProxy(this, static builder => ref builder.databaseName);
            #endregion

            /// <summary>
            /// With an origin, Copy keeps its DATABASE keyword; without one,
            /// Db2Emit.TablespaceDatabaseOption builds the node with the builder's Comments.
            /// </summary>
            protected override Db2TablespaceDatabaseOption BuildImpl()
            {
                if (!(Origin is null))
                    return Origin.Copy(databaseName.GetValue(), CopyTrackerToken);
                else
                {
                    try
                    {
                        return Db2Emit.Instance.TablespaceDatabaseOption(databaseName.GetValue(), Comments);
                    }
                    catch(ArgumentNullException ex)
                    {
                        // A null required member is reported through the builder's missing-member
                        // exception instead of the raw ArgumentNullException.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }
}
