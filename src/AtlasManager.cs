using UnityEngine;

public class AtlasManager : MonoBehaviour
{
}
