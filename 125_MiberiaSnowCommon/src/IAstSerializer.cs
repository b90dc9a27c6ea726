/*
 * Contract for adding AST compounds and atoms with a serialization context, then calling
 * Serialize; the factory creates one serializer for each input folder and input file path.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Common
{
    public interface IAstSerializer
    {
        void AddCompound(ICompound compound, AstSerializationContext ctx, ILocationService locationService);

        void AddAtom(IAtom atom, AstSerializationContext ctx);

        void SetParentAsCurrent();

        void Serialize();
    }

    public interface IAstSerializerFactory
    {
        IAstSerializer CreateSerializer(string inputFolder, string inputFilePath);
    }
}
