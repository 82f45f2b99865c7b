/*
 * Test driver: pressing A or B changes DelayMoveTime and textAnimationType on the
 * ShootTextProController of the same GameObject, then calls CreatShootText with a fixed string,
 * this transform and an animation type.
 */
using UnityEngine;

public class TestShootTextPro: MonoBehaviour
{

    private ShootTextProController shootTextProController;
    
    void Start()
    {
        shootTextProController = GetComponent<ShootTextProController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            shootTextProController.DelayMoveTime = 0.4f;
            shootTextProController.textAnimationType = TextAnimationType.Yellow;
            // The type passed here differs from the textAnimationType field set just above; which
            // one applies is decided inside CreatShootText.
            shootTextProController.CreatShootText("-9999",this.transform, TextAnimationType.Green);
            
            Debug.LogError("shootTextProController.CreatShootText(");
        }
        
        if (Input.GetKeyDown(KeyCode.B))
        {
            shootTextProController.DelayMoveTime = 0.5f;
            shootTextProController.textAnimationType = TextAnimationType.Green;
            shootTextProController.CreatShootText("+66",this.transform, TextAnimationType.Purple);
        }
    }
}
