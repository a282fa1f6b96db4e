/*
 * Declares an empty public class in the ragdoll framework namespace.
 */
namespace RDR2_Framework_Ragdoll
{
    public class RagdollModule
    {
    }
}
