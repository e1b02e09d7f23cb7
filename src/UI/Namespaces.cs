// Namespaces of the larger game that the simple-art swappers import.
namespace UI.Util
{
}

namespace UI.Scene.Graph
{
}

namespace UI.Common.Button
{
}

namespace UI.Common.ButtonIface
{
}

namespace UI.Scene.Base.Message
{
}
