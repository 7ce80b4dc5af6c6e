/*
 * Holds the UI references of one bay thumbnail; GarageView fills them on each clone and stores the
 * bay's zero-based index in buttonBroadcaster.sendValue.
 */
using UnityEngine;

public sealed class GarageSlot : MonoBehaviour
{
    public UILabel               bigLabel = null;
    public UILabel               smallLabel = null;
    public UILabel               bigLabelTitle = null;
    public UILabel               smallLabelTitle = null;
    public UILabel               bigx2Label = null;
    public UILabel               smallx2Label = null;
    public UIButtonBroadcasterUInt buttonBroadcaster;
    public UILabel               robotNameLabel = null;
    public UILabel               robotRatingLabel = null;
}
