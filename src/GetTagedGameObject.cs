/*
 * Picks one GameObject carrying the given tag and stores it in resultStore: the nearest to the
 * owner when closet is set, otherwise a random one when random is set, otherwise the first one
 * returned. closet takes priority over random, and with no tagged objects resultStore is left
 * unchanged.
 */
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory(ActionCategory.GameObject)]
public class GetTagedGameObject : FsmStateAction
{
    public FsmGameObject resultStore;
    [UIHint(UIHint.Tag)]
    public FsmString tag;
    public FsmBool closet;
    public FsmBool random;

    public override void OnEnter()
    {
        var gameObjects = GameObject.FindGameObjectsWithTag(tag.Value);

        int listCount = gameObjects.Length;

        if (listCount > 1)
        {
            if (closet.Value)
            {
                float closetDistaceSqr = float.MaxValue;
                Transform closetTransform = null;
                Transform ownerTranform = Owner.transform;

                for (int i = 0; i < listCount; i++)
                {
                    Transform potentialTarget = gameObjects[i].transform;

                    // Squared distances skip the square root yet keep the same ordering; on a tie
                    // the earlier object wins because the test is strict.
                    float distanceSqr = (ownerTranform.position - potentialTarget.position).sqrMagnitude;

                    if (distanceSqr < closetDistaceSqr)
                    {
                        closetDistaceSqr = distanceSqr;
                        closetTransform = potentialTarget;
                    }
                }

                resultStore.Value = closetTransform.gameObject;
            }
            else if (random.Value)
            {
                int index;
                // The integer overload of Random.Range excludes its upper bound, so with 3 objects
                // the index is 0, 1 or 2.
                index = Random.Range(0, listCount);
                resultStore.Value = gameObjects[index];
            }
            else
            {
                resultStore.Value = gameObjects[0];
            }
        }
        else if (listCount == 1)
        {
            resultStore.Value = gameObjects[0];
        }

        Finish();
    }
}
