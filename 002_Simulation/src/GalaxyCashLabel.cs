/*
 * Holds the three labels of one pack row or of the selection summary.
 */
using UnityEngine;

public sealed class GalaxyCashLabel : MonoBehaviour
{
    public UILabel currencyType;
    public UILabel price;
    public UILabel quantity;
}
