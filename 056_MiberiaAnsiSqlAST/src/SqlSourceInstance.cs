/*
 * Builds SqlSource objects, either around an existing source or from a name and an encoding, with
 * Encoding.Default used when the encoding is null; CreateSource produces the SqlSource.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;

namespace Miberia.AnsiSql.AST {

public class SqlSourceInstance : AstSourceBuilder {
	public SqlSourceInstance(SqlSource source) : base((AstSource)source) { }

	public SqlSourceInstance(string name, System.Text.Encoding encoding) : base(name, encoding != null ? encoding : System.Text.Encoding.Default) { }

	public string Language { get { return "Ansi Sql"; } }

	protected override AstSource CreateSource() {
		return new SqlSource(this);
	}
}
}
