namespace Miberia.Ora.Sql.Ast
{
		public enum RestrictReferencePragma
		{
			RNDS = 1065,
			WNDS = 1181,
			RNPS = 1066,
			WNPS = 1182,
			TRUST = 1155
		}
}
