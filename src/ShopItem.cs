using UnityEngine;

/// <summary>
/// An item bought in the shop; Apply gives its effect.
/// </summary>
public abstract class ShopItem : MonoBehaviour
{
    public abstract void Apply();
}
