/*
 * Prepares a loaded track at runtime by turning marker objects, recognized by substrings in their
 * names, into colliders, triggers, camera points, rigidbodies and start positions. setupLevel
 * takes the root above the object named environment and hides or strips quality-dependent content.
 * It then walks the whole hierarchy depth-first; most handlers configure the marker's parent,
 * register it with GameController and destroy the marker. After the walk, the intro, replay and
 * lap point lists are sorted by name. setupCheckpoints separately links every CheckPoint
 * component, including those setupCheckPoint adds, into a closed loop in name order and passes it
 * to the AI path controller.
 */
using UnityEngine;
using System.Collections;
using System;

public class LevelParser : MonoBehaviour
{
    /// <summary>
    /// Objects with these exact names have their renderer disabled during setupLevel but stay in
    /// the scene.
    /// </summary>
    private static string[] arRuntimeInvisible = { "OBJ_LMw_Render" };

    #region Public Functions

    public void setupLevel(UnityEngine.Object aParent, string aLevelName)
    {
        Transform t = GameObject.Find("environment").transform;

        if (!t) { Debug.Log("Parser cannot find level!"); }
        // Walking from the root rather than from environment means objects beside environment
        // under the same root are parsed too.
        t = t.root;

        RemoveRuntimeInvisibles();
        // Multiplayer always drops the dynamic group; other modes drop it only when the quality
        // settings allow no dynamic objects.
        if(GameManager.Instance.GameState == eGameState.gamestate_multiplayer)
            RemoveDynamic(t,true);
        else
            RemoveDynamic(t, !QUALITY_SPECS.HasDynamicObjects());                

        iterate(t);
        
        ArrayList list = GameController.GetInstance().IntroPointList;
        // GameObjectSorter orders by name as text, ignoring case, so point_10 sorts before
        // point_2; marker names need equal-width numbers to keep the intended order.
        list.Sort(new GameObjectSorter());

        list = GameController.GetInstance().ReplayPointList;
        list.Sort(new GameObjectSorter());

        list = GameController.GetInstance().LapPointList;
        list.Sort(new GameObjectSorter());
    }

    private void RemoveRuntimeInvisibles()
    {
        foreach (string sName in arRuntimeInvisible)
        {
            GameObject aGameObject = GameObject.Find(sName);
            if (aGameObject)
            {
                aGameObject.renderer.enabled = false;
            }
        }
    }
    private void RemoveDynamic(Transform rootT, bool removeIt){        
        if(removeIt){
            GameObject aGameObject = GameUtil.FindChildByName(rootT.gameObject, "dynamic_group");
            // Object.Destroy takes effect after the current frame's update, so iterate, called
            // next, still visits this group's children.
            Destroy(aGameObject);
        }
    }

    public void setupCheckpoints()
    {
        //Build a list of all checkpoints in the track
        UnityEngine.Object[] unsortedCheckPoints = FindObjectsOfType(typeof(CheckPoint)) as CheckPoint[];

        //sort the checkpoints so that adjacent checkpoints are in ascending order,
        ArrayList checkPointArray = new ArrayList(unsortedCheckPoints);
        // Order along the track comes only from checkpoint names, compared as text ignoring case.
        checkPointArray.Sort(new CheckPointSorter());


        //Iterate through the referenced array of checkpoints
        for (int i = 0; i < checkPointArray.Count - 1; i++)
        {
            var cpoint = checkPointArray[i] as CheckPoint;
            var npoint = checkPointArray[i + 1] as CheckPoint;

            //Set the nextCheckPoint and prevCheckPoint properties for this and next checkpoint
            cpoint.nextCheckPoint = npoint;
            npoint.prevCheckpoint = cpoint;

            //Calculate trackDirection by calculating the direction from this checkPoint to next checkPoint
            cpoint.trackDirection = (npoint.transform.position - cpoint.transform.position).normalized;

        }


        // With a single checkpoint neither loop runs, so its next and previous links and its
        // direction stay as they were.
        if (checkPointArray.Count > 1)
        {
            //manual connection between the last and first elements of the array
            CheckPoint cpoint = checkPointArray[checkPointArray.Count - 1] as CheckPoint;
            CheckPoint npoint = checkPointArray[0] as CheckPoint;

            //Set the nextCheckPoint and prevCheckPoint properties for this and next checkpoint
            cpoint.nextCheckPoint = npoint;
            npoint.prevCheckpoint = cpoint;

            //Calculate trackDirection by calculating the direction from this checkPoint to next checkPoint
            cpoint.trackDirection = (npoint.transform.position - cpoint.transform.position).normalized;

        }

        // The first checkpoint in name order becomes the lap object, and the AI path is built from
        // the same sorted list.
        if(checkPointArray.Count > 0){
            CheckPoint p = checkPointArray[0] as CheckPoint; 
            GameController.GetInstance().lapGo = p.gameObject; 

            AIPathController.GetInstance().AddNewAIPath(checkPointArray);
        }

    }


    #endregion




    #region Private Functions
    /// <summary>
    /// Each name test is independent, so a name holding several keywords triggers several handlers
    /// in this order. Names are lowercased first, which makes the tests case-insensitive.
    /// </summary>
    private void iterate(Transform t)
    {
        // Check property of the transform name and transform
        string obj_name_str = t.name.ToLower();

        if (obj_name_str.IndexOf("switch_collider") > -1)
        {
            createSwitchCollider(t);
        }

        if (obj_name_str.IndexOf("replay_camera") > -1)
        {
            setupReplayPoint(t);
        }

        if (obj_name_str.IndexOf("preview_camera") > -1)
        {
            setupIntroPoint(t);
        }

        if (obj_name_str.IndexOf("spawn_location") > -1)
        {
            setupSpawnPoint(t);
        }

        // Both spellings of railing are accepted.
        if (obj_name_str.IndexOf("railing_") > -1 || obj_name_str.IndexOf("railling_") > -1)
        {
            setupRailing(t);
        }

        if (obj_name_str.IndexOf("checkpoint_trigger") > -1)
        {
            setupCheckPoint(t);
        }

        // A sun needs both sun_ and _mesh somewhere in its name.
        if (obj_name_str.ToLower().Contains("sun_") && obj_name_str.ToLower().Contains("_mesh"))
        {
            setupSun(t);
        }

        if (obj_name_str.ToLower().Contains("extra_trees"))
        {
            setupExtraTrees(t);
        }

        if (obj_name_str.ToLower().Contains("extra_crowd"))
        {
            setupExtraCrowd(t);
        }

        if (obj_name_str.ToLower().Contains("extra_glows"))
        {
            setupExtraGlows(t);
        }

        if (obj_name_str.IndexOf("stopfall_trigger") > -1)
        {
            createBoxCollider(t);
            // The parent's collider, which is the new box when the parent had no collider before,
            // becomes a trigger.
            t.parent.collider.isTrigger = true;
            t.parent.gameObject.layer = 19;  //stopfall_trigger
        }
        
        if (obj_name_str.IndexOf("zone_trigger") > -1)
        {
            MeshCollider zt = createMeshCollider(t);
            zt.isTrigger = true;
            // zt.gameObject is the parent, so the whole parent object is raised half a unit;
            // createMeshCollider leaves the marker child in place.
            zt.gameObject.transform.position += new Vector3(0, 0.5f , 0);
            t.parent.gameObject.layer = 13;  //zone_trigger
        }

        if (obj_name_str.IndexOf("ditch_trigger") > -1)
        {
            MeshCollider dt = createMeshCollider(t);
            dt.isTrigger = true;
            dt.gameObject.transform.position += new Vector3(0, 0.5f, 0);
            t.parent.gameObject.layer = 18;  //ditch_trigger
        }

        if (obj_name_str.IndexOf("status_trigger") > -1)
        {
            setupLapPoint(t);
        }


        if (obj_name_str.IndexOf("box_collider") > -1)
        {
            createBoxCollider(t);
        }


        if (obj_name_str.IndexOf("rigidbody_light") > -1)
        {
            setupLightRB(t);
        }

        if (obj_name_str.IndexOf("rigidbody_medium") > -1)
        {
            setupMediumRB(t);
        }

        if (obj_name_str.IndexOf("rigidbody_heavy") > -1)
        {
            setupHeavyRB(t);
        }

        if (obj_name_str.IndexOf("mesh_collider") > -1)
        {
            createMeshCollider(t);
            // The rename happens after createMeshCollider has checked the parent's name for wall,
            // so a wall parent still gets its layer before losing that name.
            t.parent.name = "env_mesh";
        }

        // Unlike the other tests, this matches only names that begin with flare_collider.
        if (obj_name_str.StartsWith("flare_collider"))
        {
            createFlareCollider(t);
        }

        if (obj_name_str.IndexOf("start_01") > -1)
        {
            // Start markers are kept and stored themselves, not their parent, with only their
            // renderer hidden.
            parseStartPosition1(t);
        }

        if (obj_name_str.IndexOf("start_02") > -1)
        {
            parseStartPosition2(t);
        }
        // Get the total count of the of the object and call the private function again to iterate to next transform

        foreach (Transform child in t)
        {
            // Markers destroyed above are still enumerated here because Destroy is deferred, so
            // their own children are parsed as well.
            iterate(child);
        }
    }


    /// <summary>
    /// The three rigidbody setups differ in collider, mass and drag: light and medium get a box
    /// collider, heavy a convex mesh collider. Each parent is tagged, given a TransformResetter and
    /// registered as a dynamic object, and its marker is destroyed.
    /// </summary>
    private void setupLightRB(Transform t)
    {
        t.parent.gameObject.AddComponent("BoxCollider");
        t.parent.gameObject.AddComponent(typeof(TransformResetter));
        t.parent.gameObject.tag = "collision";
        t.parent.gameObject.layer = 20; // Rigidbody_dynamic
        Rigidbody rb = (Rigidbody)t.parent.gameObject.AddComponent(typeof(Rigidbody));
        rb.mass = CONST.MASS_LIGHT;
        rb.drag = 1f;

        GameController.GetInstance().AddDynamicObject(t.parent.gameObject);
        Destroy(t.gameObject);
    }

    private void setupMediumRB(Transform t)
    {
        t.parent.gameObject.AddComponent("BoxCollider");
        t.parent.gameObject.AddComponent(typeof(TransformResetter));
        t.parent.gameObject.tag = "collision";
        t.parent.gameObject.layer = 20; // Rigidbody_dynamic
        t.parent.gameObject.AddComponent(typeof(Rigidbody));
        t.parent.rigidbody.mass = CONST.MASS_MEDIUM;
        t.parent.rigidbody.drag = 0.5f;

        GameController.GetInstance().AddDynamicObject(t.parent.gameObject);
        Destroy(t.gameObject);

    }

    private void setupHeavyRB(Transform t)
    {
        MeshCollider collider = t.parent.gameObject.AddComponent(typeof(MeshCollider)) as MeshCollider;
        collider.convex = true;
        t.parent.gameObject.AddComponent(typeof(TransformResetter));
        t.parent.gameObject.tag = "collision";
        t.parent.gameObject.layer = 20; // Rigidbody_dynamic
        t.parent.gameObject.AddComponent(typeof(Rigidbody));
        t.parent.rigidbody.mass = CONST.MASS_HEAVY;
        t.parent.rigidbody.drag = 1f;

        GameController.GetInstance().AddDynamicObject(t.parent.gameObject);
        Destroy(t.gameObject);

    }

    private void setupReplayPoint(Transform t)
    {
        t.parent.gameObject.tag = "replayCam";
        t.parent.gameObject.layer = 15; //Cam_positions

        Vector3 v = t.parent.transform.position;
        Quaternion q = t.parent.transform.rotation;

        // CopyFrom also copies the main camera's transform, so the marker parent's position and
        // rotation are saved beforehand and restored afterwards.
        Camera replayCamera = t.parent.gameObject.AddComponent("Camera") as Camera;


        GameObject mainCameraObj = GameObject.Find("Main Camera");
        replayCamera.CopyFrom(mainCameraObj.camera);

        replayCamera.transform.position = v;
        replayCamera.transform.rotation = q;

        // Reads the stored replay field of view, passing CONST.REPLAY_CAM_FOV as the default
        // argument.
        replayCamera.fieldOfView = PlayerPrefsExt.GetInt(CONST.KEY_REPLAY_CAM_FOV, CONST.REPLAY_CAM_FOV);
        // The camera and its AudioListener are added disabled, so the main camera and listener
        // stay in use until something enables these.
        replayCamera.enabled = false;

        AudioListener listener = t.parent.gameObject.AddComponent(typeof(AudioListener)) as AudioListener;
        listener.enabled = false;

        if (t.parent.renderer)
        {
            t.parent.renderer.enabled = false;
        }


        GameController.GetInstance().AddReplayPoint(t.parent.gameObject);
        Destroy(t.gameObject);
    }

    /// <summary>
    /// Intro and spawn markers only hide the parent's renderer, tag and layer the parent, and
    /// register it with GameController.
    /// </summary>
    private void setupIntroPoint(Transform t)
    {
        t.parent.gameObject.tag = "collision";
        t.parent.gameObject.layer = 10; // Env_mesh

        if (t.parent.renderer)
        {
            t.parent.renderer.enabled = false;
        }

        GameController.GetInstance().AddIntroPoint(t.parent.gameObject);
        Destroy(t.gameObject);
    }

    private void setupSpawnPoint(Transform t)
    {
        t.parent.gameObject.tag = "collision";
        t.parent.gameObject.layer = 10; // Env_mesh

        if (t.parent.renderer)
        {
            t.parent.renderer.enabled = false;
        }

        GameController.GetInstance().AddSpawnPoint(t.parent.gameObject);
        Destroy(t.gameObject);
    }

    private void setupRailing(Transform t)
    {
        // Quality gates such as this one destroy the object whose name matched, not its parent,
        // when the current quality level lacks the feature.
        if (!QUALITY_SPECS.HasRailingAlpha())
        {
            Destroy(t.gameObject);
        }
    }

    private void setupSun(Transform t)
    {
        if (!QUALITY_SPECS.HasSun())
        {
            Destroy(t.gameObject);
        }
    }

    private void setupExtraTrees(Transform t)
    {
        if (!QUALITY_SPECS.HasExtraTrees())
        {
            Destroy(t.gameObject);
        }
    }

    private void setupExtraCrowd(Transform t)
    {
        if (!QUALITY_SPECS.HasExtraCrowd())
        {
            Destroy(t.gameObject);
        }
    }

    private void setupExtraGlows(Transform t)
    {
        if (!QUALITY_SPECS.HasExtraGlows())
        {
            Destroy(t.gameObject);
        }
    }

    private void setupCheckPoint(Transform t)
    {
        MeshCollider collider = t.parent.gameObject.AddComponent(typeof(MeshCollider)) as MeshCollider;
        collider.isTrigger = true;

        MeshFilter meshFilter = t.parent.gameObject.GetComponent<MeshFilter>();
        // Convex is set only above four vertices, so a flat quad trigger keeps its exact mesh
        // shape while larger meshes become convex hulls.
        if (meshFilter.mesh.vertexCount > 4)
        {
            collider.convex = true;
        }

        // Adds the CheckPoint component by name; setupCheckpoints later finds these components to
        // build the loop.
        t.parent.gameObject.AddComponent("CheckPoint");
        t.parent.gameObject.tag = "CheckPoint";
        t.parent.gameObject.layer = 12; // Checkpoints

        if (t.parent.renderer)
        {
            t.parent.renderer.enabled = false;
        }

        GameController.GetInstance().AddCheckPoint(t.parent.gameObject);
        Destroy(t.gameObject);
    }

    /// <summary>
    /// Built like a checkpoint trigger but with no tag and no CheckPoint component; it is
    /// registered as a lap point and sorted by name in setupLevel.
    /// </summary>
    private void setupLapPoint(Transform t)
    {
        MeshCollider collider = t.parent.gameObject.AddComponent(typeof(MeshCollider)) as MeshCollider;
        collider.isTrigger = true;

        MeshFilter meshFilter = t.parent.gameObject.GetComponent<MeshFilter>();
        if (meshFilter.mesh.vertexCount > 4)
        {
            collider.convex = true;
        }

        t.parent.gameObject.layer = 21; // LapTrigger


        if (t.parent.renderer)
        {
            t.parent.renderer.enabled = false;
        }


        GameController.GetInstance().AddLapPoint(t.parent.gameObject);
        Destroy(t.gameObject);
    }

    /// <summary>
    /// Tags the parent as collision and picks layer 25 when the parent's own name contains wall,
    /// checked case-sensitively, else 10. The marker is not destroyed, and the collider is returned
    /// so callers can make it a trigger.
    /// </summary>
    private MeshCollider createMeshCollider(Transform t)
    {
        MeshCollider collider = t.parent.gameObject.AddComponent("MeshCollider") as MeshCollider;
        t.parent.gameObject.tag = "collision";
        if(t.parent.name.Contains("wall"))
        {
            t.parent.gameObject.layer = 25;
        }
        else
        {
            t.parent.gameObject.layer = 10;
        }

        if (t.parent.renderer)
        {
            t.parent.renderer.enabled = false;
        }

        return collider;
    }

    private void createFlareCollider(Transform t)
    {
        // Unlike the other collider helpers, the flare collider parent gets no tag.
        t.parent.gameObject.AddComponent("MeshCollider");
        t.parent.gameObject.layer = 26; // flare_collider

        if (t.parent.renderer)
        {
            t.parent.renderer.enabled = false;
        }
        Destroy(t.gameObject);
    }

    private void createBoxCollider(Transform t)
    {
        t.parent.gameObject.AddComponent("BoxCollider");
        t.parent.gameObject.tag = "collision";
        t.parent.gameObject.layer = 10; // Env_mesh

        if (t.parent.renderer)
        {
            t.parent.renderer.enabled = false;
        }

        Destroy(t.gameObject);

    }

    /// <summary>
    /// Works like a plain mesh collider except for the switchcollision tag, the fixed layer with no
    /// wall check, and the marker being destroyed.
    /// </summary>
    private void createSwitchCollider(Transform t)
    {
        t.parent.gameObject.AddComponent("MeshCollider");
        t.parent.gameObject.tag = "switchcollision";
        t.parent.gameObject.layer = 10; // Env_mesh

        if (t.parent.renderer)
        {
            t.parent.renderer.enabled = false;
        }

        Destroy(t.gameObject);
    }



    private void parseStartPosition2(Transform t)
    {
        GameController.GetInstance().StartPosition2 = t.gameObject;
        if (t.renderer)
        {
            t.renderer.enabled = false;
        }
    }

    private void parseStartPosition1(Transform t)
    {
        GameController.GetInstance().StartPosition1 = t.gameObject;
        if (t.renderer)
        {
            t.renderer.enabled = false;
        }
    }

    /// <summary>
    /// A new CaseInsensitiveComparer is made for each comparison; the cast throws
    /// InvalidCastException if the list holds anything other than GameObjects.
    /// </summary>
    public class GameObjectSorter : IComparer
    {
        int IComparer.Compare(System.Object x, System.Object y)
        {
            return ((new CaseInsensitiveComparer()).Compare(((GameObject)x).name, ((GameObject)y).name));
        }
    }

    /// <summary>
    /// Uses the same name ordering as GameObjectSorter, applied to CheckPoint components, whose
    /// name is their GameObject's name.
    /// </summary>
    public class CheckPointSorter : IComparer
    {
        int IComparer.Compare(System.Object x, System.Object y)
        {
            return ((new CaseInsensitiveComparer()).Compare(((CheckPoint)x).name, ((CheckPoint)y).name));
        }

    }
    #endregion

}
