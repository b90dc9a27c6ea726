/*
 * Models a table-privileges node, a subtype of SqlAllSchemaPrivilegesObject, whose one member is
 * the tables keyword, exposed through a single slot. The internal constructors reject a null
 * keyword. The protected overloads store it unchecked for the serializer, and error nodes built
 * from a location or text leave it null. The builder holds no member for the keyword: with an
 * origin it copies that node, otherwise it asks SqlEmit for a new node, passing only the builder's
 * comments. Copy and Replace also rebuild through SqlEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlTablePrivileges : SqlAllSchemaPrivilegesObject
    {
        /// <summary>
        /// Required keyword. Only the two member-taking constructors assign it, so error, text and
        /// PlainAtom nodes keep it null.
        /// </summary>
        public readonly SqlKeyword Tables;

        public const string NodeName = "TablePrivileges";

        /// <summary>
        /// Cache for the Factory property.
        /// </summary>
        private static NodeFactory factory;
        
        #region SqlTablePrivileges Constructor

        ///<summary>
        ///Initializes a new instance of the SqlTablePrivileges class.
        ///</summary>
        ///<exception cref="ArgumentNullException">
        ///Any of the parameters is null.
        ///</exception>
        [ExcludeFromCodeCoverage]
        internal SqlTablePrivileges (
            SqlKeyword tables
        ) : this(MemberValidation(tables) ? tables : null, 0) { }
        
        /// <summary>
        /// Throws ArgumentNullException naming "Tables" on null and otherwise returns true, so the
        /// null branch of the callers' conditional is never reached. Running inside the constructor
        /// initializer, the check happens before any base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation (
            SqlKeyword tables
        ) {
            var argumentNullExceptionMemberName =
                (tables == null) ? "Tables" :
                null;

            if (!(argumentNullExceptionMemberName is null)) {
                throw new ArgumentNullException(argumentNullExceptionMemberName, "SqlTablePrivileges must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Unchecked store. The int parameter is ignored and only distinguishes this overload from
        /// the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
        SqlTablePrivileges (
            SqlKeyword tables,
            int __filler
        ) : base(0)
        {
            Tables = tables;
        }
        #endregion
        #region SqlTablePrivileges Constructor Location

        ///<summary>
        ///Initializes a new instance of the SqlTablePrivileges class.
        ///</summary>
        ///<exception cref="ArgumentNullException">
        ///Any of the parameters is null.
        ///</exception>
        [ExcludeFromCodeCoverage]
        internal SqlTablePrivileges (
            SqlKeyword tables,
            ref LocationInfo locationInfo
        ) : this(ref locationInfo, MemberValidation(tables) ? tables : null) { }

        /// <summary>
        /// The location comes first to differ from the internal location overload; false marks a
        /// non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
        SqlTablePrivileges (
            ref LocationInfo locationInfo,
            SqlKeyword tables
        ) : base(ref locationInfo, false)
        {
            Tables = tables;
        }
        #endregion

        /// <summary>
        /// Passes the given error flag to the base and leaves Tables null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected
        SqlTablePrivileges (
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError)
        {
        }

        #region SqlTablePrivileges Constructor Text

        [ExcludeFromCodeCoverage]
        protected internal
        SqlTablePrivileges (
            Sequence<PlainAtom> text
        ) : base(text) { }

        #endregion
        
        #region SqlTablePrivileges Constructor Error without members

        /// <summary>
        /// Location-only error node with the error flag set; the factory's location-based
        /// CreateErrorNode calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal
        SqlTablePrivileges (
            ref LocationInfo locationInfo
        ) : base(ref locationInfo, true) { }
        #endregion

        #region SqlTablePrivileges Constructor PlainAtom

        [ExcludeFromCodeCoverage]
        protected
        SqlTablePrivileges (
            PlainAtom node
        ) : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return SqlConstants.TablePrivileges; }
        }

        /// <summary>
        /// Index 0 yields Tables, and any other index throws ArgumentException, in line with a
        /// SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(Tables);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTablePrivileges, Builder>
        {                 
            protected override SqlTablePrivileges CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTablePrivileges(ref location);
            }

            protected override SqlTablePrivileges CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTablePrivileges(text);
            }

            public override Builder CreateBuilder(SqlTablePrivileges node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Created on first access and reused from the static field afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlTablePrivileges, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Copy with modifications
        private const long uniqueKey = 639276723485552193L;

        /// <summary>
        /// Takes no member arguments, so nothing can be changed. The existing Tables object is
        /// handed to SqlEmit as it is, and the result is registered through TrackCopy with the
        /// given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTablePrivileges Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateTablePrivileges(Tables);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        #region Replace

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the context to the keyword and builds a new node from the result.
            return SqlEmit.Instance.CreateTablePrivileges(ctx.Apply(Tables));
        }

        #endregion

        #region Serializer

        /// <summary>
        /// MEF-exported serializer: it writes the single keyword child and reads one object back,
        /// cast to SqlKeyword, into the unchecked constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTablePrivileges>
        {
            public override long Key {
                get { return uniqueKey; }
            }
            
            protected override void WriteChildren(SqlTablePrivileges node, SerializerContext ctx)
            {
                ctx.Write(node.Tables);
            }

            protected override SqlTablePrivileges CreateObject(SerializerContext ctx)
            {
                return new SqlTablePrivileges((SqlKeyword) ctx.Read(), __filler: 0);
            }
        }
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTablePrivileges> {

            /// <summary>
            /// Nothing is copied from the origin because the builder has no member; BuildImpl reads
            /// the origin back through Origin.
            /// </summary>
            public Builder(SqlTablePrivileges origin = null) : base(origin)
            {
            }

            public override int TypeId { 
                get { return SqlConstants.TablePrivileges; }
            }

            /// <summary>
            /// With an origin, returns its copy tagged with the builder's CopyTrackerToken.
            /// Otherwise SqlEmit builds the node from the builder's Comments alone, and an
            /// ArgumentNullException from that call is rethrown via GetMissingMemberException.
            /// </summary>
            protected override SqlTablePrivileges BuildImpl()
            {
                if (!(Origin is null))
                {
                    return Origin.Copy(trackerTokenSource: CopyTrackerToken);
                }
                
                
                try
                {            
                    return SqlEmit.Instance.TablePrivileges(comments: Comments);
                }
                catch (ArgumentNullException x)
                {
                    throw GetMissingMemberException(x);
                }
            }
        }
        #endregion
    } // SqlTablePrivileges
} // Miberia.AnsiSql.AST
