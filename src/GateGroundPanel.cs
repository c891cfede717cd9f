/*
 * Dialog subclass with no behaviour of its own; Start is empty.
 */
using DG.Tweening;
using UnityEngine;

public class GateGroundPanel : BaseDialog
{

    void Start()
    {
    }
}
