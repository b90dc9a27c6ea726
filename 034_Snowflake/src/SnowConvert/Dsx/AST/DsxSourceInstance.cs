using System.Text;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dsx.AST ;

/// <summary> An <see cref="AstSourceBuilder"/> for the <see cref="DsxSource"/> specialization of <see cref="AstSource"/>. </summary>
public class DsxSourceInstance : AstSourceBuilder
{
	/// <inheritdoc/>
	public DsxSourceInstance(DsxSource source) : base(source) {}

	/// <inheritdoc/>
	public DsxSourceInstance(string name, Encoding encoding) : base(name: name, encoding: encoding ?? Encoding.Default) {}
	/// <summary> Always returns "DSX". </summary>
	public string Language => "DSX";

	/// <inheritdoc/>
	protected override AstSource CreateSource() => new DsxSource (this);

	/// <inheritdoc/>
	public new DsxSource Create() => (DsxSource) CreateSource();
}
