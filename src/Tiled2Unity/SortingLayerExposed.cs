/*
 * Empty component in the Tiled2Unity namespace, declaring no members or behaviour.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class SortingLayerExposed : MonoBehaviour
    {
    }
}
