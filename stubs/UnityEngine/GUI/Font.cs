// Stand-in for the engine's Font, written from the scripts' calls: an asset that holds its name (no glyphs here).
namespace UnityEngine
{
public class Font : Object
{
}
}
