using UnityEngine;

namespace Tiled2Unity
{
    public class ImportBehaviour : MonoBehaviour
    {
        public string ImportName; // Name of the import that went wrong

        /// <summary>
        /// Logs an error every frame while this object stays in the scene after an import.
        /// </summary>
        void Update()
        {
            // If we are waiting for a particular method to be called (which hasn't been called by now) then 
            // print an warning here telling the developer that the MonoBehavior method wasn't called.
            Debug.LogError(string.Format("ImportBehaviour {0} left in scene after importing. Check if import was successful and remove this object from scene {1}", ImportName, gameObject.name));
        }
    }
}
