/*
 * Guides the player with arrow markers. ShowNeededArrow points at the bowl or grill spot that
 * holds the next needed ingredient, and ShowDragArrows points at the grill or tray where the
 * dragged item can go. Both clear arrows first, and HideAllArrows turns off every bowl, grill-spot
 * and drop arrow. Choices come from GrillManager state (grill spots, current tray, dragged type)
 * and from GrillCameraManager's camera position, which picks between the two tray arrows.
 */
using UnityEngine;

public class GrillArrowManager : MonoBehaviour
{

    private GrillManager GM;
    private ProductBowl[] ProductBowls;
    public GameObject Arrow_Tray;
    public GameObject Arrow_Tray2;
    public GameObject Arrow_Grill;

    // Use this for initialization
    void Start()
    {
        GM = GetComponent<GrillManager>();
        // Bowls are collected once at Start, so bowls that appear later get no arrows.
        ProductBowls = FindObjectsOfType<ProductBowl>();
        HideAllArrows();
    }	

    public void ShowNeededArrow(GrillManager.AllTypes NeededType, GrillManager.SecondaryType NeededSecondaryType)
    {
        HideAllArrows();
        if (NeededType != GrillManager.AllTypes.Baked_Product)
        {
            for (int i = 0; i < ProductBowls.Length; i++)
            {
                // Bowls flagged UseSecondaryTypeFromTray match on the primary type alone, while
                // the others must match both types.
                if (ProductBowls[i].UseSecondaryTypeFromTray)
                {
                    if (ProductBowls[i].Type == NeededType)
                    {
                        ProductBowls[i].Arrow.SetActive(true);
                        // Only the first matching bowl is marked.
                        break;
                    }
                }
                else
                {
                    if (ProductBowls[i].Type == NeededType && ProductBowls[i].SecondaryType == NeededSecondaryType)
                    {
                        ProductBowls[i].Arrow.SetActive(true);
                        break;
                    }
                }
            }
        }
        else
        {
            // A baked item is needed, so grill spots already cooking that secondary type are
            // marked, and every matching spot lights up.
            bool AlreadyOnGrill = false;

            for (int i = 0; i < GM.GrillSpots.Length; i++)
            {
                if(GM.GrillSpots[i].CurrentItemType == NeededSecondaryType)
                {
                    GM.GrillSpots[i].GrillSpotArrow.SetActive(true);
                    AlreadyOnGrill = true;
                }
            }

            // Nothing suitable is cooking, so the raw bowl of the same secondary type is marked
            // instead.
            if(!AlreadyOnGrill)
            {
                for (int i = 0; i < ProductBowls.Length; i++)
                {
                    if(ProductBowls[i].Type == GrillManager.AllTypes.Raw_Product && ProductBowls[i].SecondaryType == NeededSecondaryType)
                    {
                        ProductBowls[i].Arrow.SetActive(true);
                        break;
                    }
                }
            }
        }
    }

    public void HideAllArrows()
    {
        for (int i = 0; i < ProductBowls.Length; i++)
        {
            ProductBowls[i].Arrow.SetActive(false);
        }

        for (int i = 0; i < GM.GrillSpots.Length; i++)
        {
            GM.GrillSpots[i].GrillSpotArrow.SetActive(false);
        }

        Arrow_Tray.SetActive(false);
        Arrow_Tray2.SetActive(false);
        Arrow_Grill.SetActive(false);
    }

    public void ShowDragArrows()
    {

        // With no tray there is nowhere to drop, so existing drop arrows are left as they are.
        if( GM.CurrentTray == null)
            return;

        Arrow_Tray.SetActive(false);
        Arrow_Tray2.SetActive(false);
        Arrow_Grill.SetActive(false);
        // Raw products always go to the grill.
        if (GM.DraggingObjectID == GrillManager.AllTypes.Raw_Product)
        {
            Arrow_Grill.SetActive(true);
        }
        else
        {
            for (int i = 0; i < GM.CurrentTray.Burger.Length; i++)
            {
                if (GM.DraggingObjectID == GM.CurrentTray.Burger[i].Type && !GM.CurrentTray.Burger[i].Added)
                {
                    // Burger layers go on in order. Dragging the item at index 2 while index 1 is
                    // needed but not yet added ends the burger loop with no tray arrow, though
                    // side orders are still checked below.
                    if (i > 0 && GM.CurrentTray.Burger[i - 1].IsNeeded && !GM.CurrentTray.Burger[i - 1].Added)
                    {
                        break;
                    }

                    // Camera position 1 uses Arrow_Tray and position 2 uses Arrow_Tray2, so the
                    // arrow shows in the view the player sees.
                    if (GM.GCM.CameraPosition == 1)
                        Arrow_Tray.SetActive(true);
                    if (GM.GCM.CameraPosition == 2)
                        Arrow_Tray2.SetActive(true);
                }
            }
            // Side orders have no ordering rule; any unadded match lights the tray arrow.
            for (int i = 0; i < GM.CurrentTray.SideOrders.Length; i++)
            {
                if (GM.DraggingObjectID == GM.CurrentTray.SideOrders[i].Type && !GM.CurrentTray.SideOrders[i].Added)
                {
                    if (GM.GCM.CameraPosition == 1)
                        Arrow_Tray.SetActive(true);
                    if (GM.GCM.CameraPosition == 2)
                        Arrow_Tray2.SetActive(true);
                }
            }
        }

    }


}
