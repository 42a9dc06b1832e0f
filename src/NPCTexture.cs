/*
 * Gives each NPC a distinct material by taking the first index that is neither the current
 * player's nor already in the shared AINPCTextureCounter, then recording it there so later NPCs
 * skip it.
 */
using UnityEngine;

public class NPCTexture : MonoBehaviour
{
    private LevelsDataManager _levelsDataManager;
    public Material[] materials;

    void Start()
    {
        _levelsDataManager = GameObject.FindWithTag("Manager").GetComponentInChildren<LevelsDataManager>();
        for (int i = 0; i < materials.Length; i++)
        {
            if (i == UserPrefs.currentPlayer)
            {
                continue;
            }

            if (_levelsDataManager.AINPCTextureCounter.Contains(i)) continue;
            GetComponent<SkinnedMeshRenderer>().material = materials[i];
            _levelsDataManager.AINPCTextureCounter.Add(i);
            // If every index is taken, the renderer keeps the material it already had.
            break;
        }
    }
}
