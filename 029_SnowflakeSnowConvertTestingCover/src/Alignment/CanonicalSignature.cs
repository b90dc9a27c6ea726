using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.Testing.Coverage.Alignment;

/// <summary>
/// Computes a canonical structural signature of an AST subtree. Two trees with
/// the same signature denote the same statement shape: the same compound
/// types, identifiers and literal positions in the same nesting and order,
/// with every concrete literal value erased and identifier quoting and case
/// normalized.
/// </summary>
/// <remarks>
/// <para>
/// Signature format (per compound): <c>C&lt;typeId&gt;(&lt;members&gt;)</c>
/// where each member is
/// <list type="bullet">
/// <item>a child compound (recursive);</item>
/// <item>an identifier atom: <c>A&lt;normalized-name&gt;</c>;</item>
/// <item>a literal atom: <c>L</c> (the value is discarded).</item>
/// </list>
/// <see cref="SqlInto"/> clauses (SELECT INTO / INSERT INTO targets) and
/// their whole subtrees are excluded from the signature.
/// </para>
/// <para>
/// Direct members are emitted in SOURCE ORDER (ascending first-descendant atom
/// offset), so two trees that merely contain the same atoms in a different
/// order — e.g. a BETWEEN whose bounds appear reversed — get DIFFERENT
/// signatures. The comparison is not commutative.
/// </para>
/// </remarks>
internal static class CanonicalSignature
{
    /// <summary>
    /// Computes the friendly (value-blind) signature of the subtree rooted at
    /// <paramref name="node"/>.
    /// </summary>
    public static string Compute(ICompound node)
    {
        // The INTO set is gathered once for the whole tree and passed down, so nested compounds
        // skip the same nodes without rescanning.
        var excluded = CollectIntoSubtrees(node);
        var signature = new StringBuilder();
        Emit(signature, node, excluded);
        return signature.ToString();
    }

    /// <summary>
    /// Computes the EXACT signature of the subtree rooted at
    /// <paramref name="node"/>: like <see cref="Compute"/> in structure
    /// (compounds with their type ids and order, nested compounds
    /// recursively) but with every atom carrying its
    /// <see cref="ExactAtom">exact text</see>. No INTO subtrees are excluded.
    /// </summary>
    internal static string ComputeExact(ICompound node)
    {
        var signature = new StringBuilder();
        EmitExact(signature, node);
        return signature.ToString();
    }

    /// <summary>
    /// Emits the EXACT signature: same recursion and ordering as
    /// <see cref="Emit"/>, without excluding any subtree, where atoms emit
    /// their <see cref="ExactAtom">exact text</see> (length-prefixed, so no two
    /// distinct atoms share an encoding).
    /// </summary>
    private static void EmitExact(StringBuilder signature, ICompound node)
    {
        // Type id plus parenthesis frames each compound, so nesting depth is part of the signature
        // and a child cannot merge with its parent's atoms.
        signature.Append('C').Append(node.TypeId).Append('(');
        // SOURCE ORDER, not commutative.
        foreach (var child in DirectMembers(node, new HashSet<IAst>()))
        {
            if (child is ICompound compound)
            {
                EmitExact(signature, compound);
            }
            else
            {
                var atom = (IAtom)child;
                var text = ExactAtom(atom);
                // The length prefix keeps boundaries unambiguous with no separator: an atom "1:"
                // followed by another cannot mimic a single longer atom.
                signature.Append('A').Append(text.Length).Append(':').Append(text);
            }
        }

        signature.Append(')');
    }

    /// <summary>
    /// The EXACT form of one atom: a literal carrier or a double-quoted
    /// identifier keeps its raw text; any other identifier is upper-cased.
    /// So <c>abc</c> and <c>ABC</c> compare equal, while <c>"abc"</c> and
    /// <c>"ABC"</c> compare different.
    /// </summary>
    internal static string ExactAtom(IAtom atom)
    {
        // Checking only the first character means a qualified name like a."B" is upper-cased
        // whole, including its quoted part.
        if (atom is IAtomWithKind<LiteralKind> || atom.Text.StartsWith('"'))
        {
            return atom.Text;
        }

        return atom.Text.ToUpperInvariant();
    }

    /// <summary>
    /// Appends the signature of <paramref name="node"/> to the builder.
    /// </summary>
    private static void Emit(StringBuilder sb, ICompound node, HashSet<IAst> excluded)
    {
        sb.Append('C').Append(node.TypeId).Append('(');
        var first = true;

        // SOURCE ORDER, not commutative.
        foreach (var child in DirectMembers(node, excluded))
        {
            // A single space goes between members only, so an empty compound yields "C<typeId>()"
            // with nothing inside.
            if (!first)
            {
                sb.Append(' ');
            }

            first = false;
            if (child is ICompound compound)
            {
                Emit(sb, compound, excluded);
            }
            else
            {
                AppendAtom(sb, (IAtom)child);
            }
        }

        sb.Append(')');
    }

    /// <summary>
    /// A compound node's DIRECT members — child compounds, and the atoms that
    /// do not belong to any child compound — in SOURCE ORDER (ascending
    /// first-descendant atom offset, ties kept in discovery order). Members in
    /// <paramref name="excluded"/> are skipped.
    /// </summary>
    internal static List<IAst> DirectMembers(ICompound node, HashSet<IAst> excluded)
    {
        // A compound's descendant atoms are contiguous source spans (bare
        // compound objects carry no offsets), so an atom's structural ordinal
        // orders it exactly as source would.
        var atoms = node.DescendentAtoms();
        // Reference equality keeps two atoms with equal text distinct; value equality would merge
        // repeated identifiers into one ordinal.
        var ordinal = new Dictionary<IAst, int>(ReferenceEqualityComparer.Instance);
        var next = 0;
        foreach (var atom in atoms)
        {
            ordinal[atom] = next++;
        }

        // Atoms under a child compound are reached through that compound;
        // the remaining atoms are direct members of this node.
        var viaSubCompound = new HashSet<IAst>(ReferenceEqualityComparer.Instance);
        var members = new List<(int Key, int Tie, IAst Member)>();
        var tie = 0;
        foreach (var child in node.Children(false))
        {
            var childAtoms = child.DescendentAtoms(false);
            // A child with no atoms keeps int.MaxValue and sorts after every atom-bearing member,
            // in discovery order among such children.
            var key = int.MaxValue;
            foreach (var t in childAtoms)
            {
                // Atoms are marked even when the child is excluded, so an INTO target's atoms
                // never resurface as direct members of the parent.
                viaSubCompound.Add(t);
                // TryGetValue tolerates atoms absent from the parent's list, such as incomplete
                // atoms the parent enumeration filtered out.
                if (ordinal.TryGetValue(t, out var o) && o < key)
                {
                    key = o;
                }
            }

            if (!excluded.Contains(child))
            {
                members.Add((key, tie++, child));
            }
        }

        foreach (var atom in atoms)
        {
            if (!viaSubCompound.Contains(atom) && !excluded.Contains(atom))
            {
                members.Add((ordinal[atom], tie++, atom));
            }
        }

        // The tie counter makes the order deterministic: equal keys keep the order in which
        // children, then loose atoms, were found.
        members.Sort((left, right) => left.Key != right.Key
            ? left.Key.CompareTo(right.Key)
            : left.Tie.CompareTo(right.Tie));
        var ordered = new List<IAst>(members.Count);
        foreach (var entry in members)
        {
            ordered.Add(entry.Member);
        }

        return ordered;
    }

    private static void AppendAtom(StringBuilder sb, IAtom atom)
    {
        if (atom is IAtomWithKind<LiteralKind>)
        {
            sb.Append('L');
            return;
        }

        // Identifier atoms keep dotted qualification here; only quotes are stripped and case
        // folded, so "A".b and a."B" both give "a.b".
        sb.Append('A').Append(IdentifierExtractor.StripQuotesAndLower(atom.Text));
    }

    /// <summary>
    /// Every <c>INTO</c> target clause in the subtree — SELECT INTO or
    /// INSERT INTO, with its whole subtree — to be left out of the signature.
    /// </summary>
    private static HashSet<IAst> CollectIntoSubtrees(ICompound root)
    {
        var excluded = new HashSet<IAst>(ReferenceEqualityComparer.Instance);
        // Descendants of an INTO are also visited by the outer loop; the set ignores re-adds, so
        // nested INTO clauses cost only repeated work.
        foreach (var node in root.Descendants(false))
        {
            if (node is SqlInto into)
            {
                excluded.Add(into);
                foreach (var descendant in into.Descendants(false))
                {
                    excluded.Add(descendant);
                }
            }
        }

        return excluded;
    }
}
