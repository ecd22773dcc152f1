// Stand-in for Unity's IAP (a billing service, not rebuilt): the namespace MenuController imports;
// nothing in it is called.
namespace UnityEngine.Purchasing
{
}
