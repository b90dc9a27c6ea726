/*
 * Represents a call specification made of four leaf atoms, Language, Java, Name and String, all
 * required when built through the internal constructors. GetSlot uses the same member order as
 * Serializer, so traversal and serialization agree. Copy and Builder can change only String;
 * Language, Java and Name are taken from the existing node. A Builder without an origin passes
 * only the string and Comments to OraEmit.PlJavaDeclaration.
 */
namespace Miberia.Ora.Sql.Ast;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

public class OraPlJavaDeclaration : OraPlCallSpecification {
    public readonly SqlKeyword Language;
    public readonly OraKeyword Java;
    public readonly SqlKeyword Name;
    public readonly SqlLiteral String;
    public const string NodeName = "PlJavaDeclaration";
    private static NodeFactory factory;
    private const long uniqueKey = 639276723780318930L;

    /// <summary>
    /// MemberValidation throws or returns true, so language is always forwarded unchanged to the
    /// storing overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlJavaDeclaration(SqlKeyword language, OraKeyword java, SqlKeyword name, SqlLiteral @string)
        : this(MemberValidation(language, java, name, @string) ? language : null, java, name, @string, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword language, OraKeyword java, SqlKeyword name, SqlLiteral @string) {
        // Checks in member order and reports only the first null; for example, if java and name
        // are both null, the exception names "Java".
        string missing = language is null ? "Language"
            : java is null ? "Java"
            : name is null ? "Name"
            : @string is null ? "String"
            : null;
        if (missing != null) {
            throw new ArgumentNullException(missing, "OraPlJavaDeclaration must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Stores all four members without validation; Serializer.CreateObject uses it with values read
    /// from the stream.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlJavaDeclaration(SqlKeyword language, OraKeyword java, SqlKeyword name, SqlLiteral @string, int __filler) : base(0) {
        Language = language;
        Java = java;
        Name = name;
        String = @string;
    }

    [ExcludeFromCodeCoverage]
    internal OraPlJavaDeclaration(SqlKeyword language, OraKeyword java, SqlKeyword name, SqlLiteral @string, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(language, java, name, @string) ? language : null, java, name, @string) {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlJavaDeclaration(ref LocationInfo locationInfo, SqlKeyword language, OraKeyword java, SqlKeyword name, SqlLiteral @string) : base(ref locationInfo, false) {
        Language = language;
        Java = java;
        Name = name;
        String = @string;
    }

    /// <summary>
    /// Error-node constructors like this one and the three below leave all four members null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlJavaDeclaration(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraPlJavaDeclaration(Sequence<PlainAtom> text) : base(text) {
    }

    [ExcludeFromCodeCoverage]
    protected internal OraPlJavaDeclaration(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
    }

    [ExcludeFromCodeCoverage]
    protected OraPlJavaDeclaration(PlainAtom node) : base(node) {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get {
            return OraConstants.PlJavaDeclaration;
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        // Slots 0 to 3 follow declaration order and match SlotCount of 4; each member is filled as
        // an Atom.
        switch (index) {
        case 0:
            return slot.Fill((Atom)Language);
        case 1:
            return slot.Fill((Atom)Java);
        case 2:
            return slot.Fill((Atom)Name);
        case 3:
            return slot.Fill((Atom)String);
        default:
            throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        get {
            return 4;
        }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraPlJavaDeclaration, Builder> Factory {
        get {
            // Created on first access and reused afterwards.
            return factory ?? (factory = new NodeFactory());
        }
    }

    [ExcludeFromCodeCoverage]
    public OraPlJavaDeclaration Copy(SqlLiteral @string = null, ICopyTrackerTokenSource trackerTokenSource = null) {
        // A null @string keeps the current String, and Language, Java and Name are passed through
        // as they are; TrackCopy then records the new node with the tracker source.
        OraPlJavaDeclaration copy = OraEmit.Instance.CreatePlJavaDeclaration(Language, Java, Name, @string ?? String);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
        // Unlike Copy, the replacer context is applied to all four members.
        return OraEmit.Instance.CreatePlJavaDeclaration(
            ctx.Apply<SqlKeyword>(Language),
            ctx.Apply<OraKeyword>(Java),
            ctx.Apply<SqlKeyword>(Name),
            ctx.Apply<SqlLiteral>(String));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlJavaDeclaration, Builder> {
        protected override OraPlJavaDeclaration CreateErrorNode(ref LocationInfo location) {
            return new OraPlJavaDeclaration(ref location);
        }

        protected override OraPlJavaDeclaration CreateErrorNode(Sequence<PlainAtom> text) {
            return new OraPlJavaDeclaration(text);
        }

        public override Builder CreateBuilder(OraPlJavaDeclaration node) {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<OraPlJavaDeclaration> {
        public override long Key {
            get {
                return uniqueKey;
            }
        }

        /// <summary>
        /// Write order must match the four Read calls in CreateObject.
        /// </summary>
        protected override void WriteChildren(OraPlJavaDeclaration node, SerializerContext ctx) {
            ctx.Write<SqlKeyword>(node.Language);
            ctx.Write<OraKeyword>(node.Java);
            ctx.Write<SqlKeyword>(node.Name);
            ctx.Write<SqlLiteral>(node.String);
        }

        protected override OraPlJavaDeclaration CreateObject(SerializerContext ctx) {
            // The arguments are evaluated left to right, so each Read lines up with the write
            // order above.
            return new OraPlJavaDeclaration((SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlLiteral)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlJavaDeclaration> {
        /// <summary>
        /// String is the only member this builder can set.
        /// </summary>
        private SqlLiteral @string;

        public Builder(OraPlJavaDeclaration origin = null) : base(origin) {
            if (origin is not null) {
                @string = origin.String;
            }
        }

        public override int TypeId {
            get {
                return OraConstants.PlJavaDeclaration;
            }
        }

        public SqlLiteral String {
            get {
                return @string;
            }
            set {
                // With an origin, null is allowed and means the origin's String is kept, because
                // Copy falls back to String when its argument is null.
                if (Origin is null && value is null) {
                    throw new ArgumentNullException("value", "String value can't be null.");
                }
                @string = value;
                SetModified();
            }
        }

        protected override OraPlJavaDeclaration BuildImpl() {
            // With an origin, the node is rebuilt by Copy with the builder's tracker token;
            // otherwise it is emitted from the string and Comments.
            if (Origin is not null) {
                return Origin.Copy(@string, CopyTrackerToken);
            }
            try {
                return OraEmit.Instance.PlJavaDeclaration(@string, Comments);
            } catch (ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
