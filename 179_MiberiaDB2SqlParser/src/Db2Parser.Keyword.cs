/*
 * Converts single tokens into typed DB2 keyword nodes, one method per keyword family. Every method
 * returns null for a null token, so callers can pass an optional token straight through. Otherwise
 * it keeps the token text, asks mapper.GetKeyword for the family's enum value, passing the
 * family's type name, and attaches atom metadata built from the token.
 */
using Miberia.DB2.Sql.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        Db2LargeRegularKeyword CreateLargeRegularKeyword(Token token)
        {
            if (token == null) return null;
            // typeof(...).Name yields the bare type name, here "LargeRegular", which GetKeyword
            // receives alongside the token.
            var keywordTypeName = typeof(LargeRegular).Name;
            // The default local exists because CreateAtomMetadata takes its storage by ref; the
            // reference that call returns is what the keyword constructor receives.
            AtomMetadata metadata = default;
            return new Db2LargeRegularKeyword(token.val, mapper.GetKeyword<LargeRegular>(token, keywordTypeName), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        Miberia.DB2.Sql.Ast.Db2SystemUserKeyword CreateSystemUserKeyword(Token token)
        {
            if (token == null) return null;
            var keywordTypeName = typeof(Miberia.DB2.Sql.Ast.SystemUser).Name;
            AtomMetadata metadata = default;
            return new Miberia.DB2.Sql.Ast.Db2SystemUserKeyword(token.val, mapper.GetKeyword<Miberia.DB2.Sql.Ast.SystemUser>(token, keywordTypeName), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        Db2InheritNoneKeyword CreateInheritNoneKeyword(Token token)
        {
            if (token == null) return null;
            var keywordTypeName = typeof(InheritNone).Name;
            AtomMetadata metadata = default;
            return new Db2InheritNoneKeyword(token.val, mapper.GetKeyword<InheritNone>(token, keywordTypeName), ref base.CreateAtomMetadata(token, ref metadata, false));
        }
        Db2PartitionNumKeyword CreatePartitionNumKeyword(Token token)
        {
            if (token == null) return null;
            var keywordTypeName = typeof(DbPartitionNum).Name;
            AtomMetadata metadata = default;
            return new Db2PartitionNumKeyword(token.val, mapper.GetKeyword<DbPartitionNum>(token, keywordTypeName), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        Db2FileDeviceKeyword CreateFileDeviceKeyword(Token token)
        {
            if (token == null) return null;
            var keywordTypeName = typeof(FileDevice).Name;
            AtomMetadata metadata = default;
            return new Db2FileDeviceKeyword(token.val, mapper.GetKeyword<FileDevice>(token, keywordTypeName), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        Db2SizeKindKeyword CreateSizeKindKeyword(Token token)
        {
            if (token == null) return null;
            var keywordTypeName = typeof(SizeKind).Name;
            AtomMetadata metadata = default;
            return new Db2SizeKindKeyword(token.val, mapper.GetKeyword<SizeKind>(token, keywordTypeName), ref base.CreateAtomMetadata(token, ref metadata, false));
        }

        /// <summary>
        /// Comparison operators take the same route as keywords: the operator text is kept and
        /// GetKeyword maps it to a ComparisonOperator value.
        /// </summary>
        Db2ComparisonOperator CreateComparisonOperator(Token token)
        {
            if (token == null) return null;
            var keywordTypeName = typeof(ComparisonOperator).Name;
            AtomMetadata metadata = default;
            return new Db2ComparisonOperator(token.val, mapper.GetKeyword<ComparisonOperator>(token, keywordTypeName), ref base.CreateAtomMetadata(token, ref metadata, false));
        }
    }
}
