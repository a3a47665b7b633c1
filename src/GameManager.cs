/*
 * Holds the scene's single GameManager, picks the deviations for the work card at start and checks
 * tablet answers against them. Awake keeps the first instance and, if the picker and checker were
 * not assigned, takes them from the same GameObject. Start gathers every Deviation under the
 * parent object, or uses the test list when test is set, and hands them to the DeviationPicker.
 * The result is the pool that CheckAnswers matches each tablet entry against. It also carries
 * shared settings such as the 3D button colours and the equipment check flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Obdeto;

public class GameManager : MonoBehaviour
{
    //Singleton reference
    private static GameManager instance;

    //Parent object for all deviations structured as a array
    [SerializeField]
    private GameObject deviationsParentObject;
    //All children from the parentobject
    [SerializeField]
    private Deviation[] sceneDeviationsArray;
    //The deviations converted to list
    private List<Deviation> sceneDeviationList;
    //When workcard created, pool of deviations used in the tablet
    [SerializeField]
    private List<Deviation> pickedWorkCardItems;

    [SerializeField]
    private DeviationPicker deviationPicker;

    [SerializeField]
    private DeviationAnswerChecker deviationAnswerChecker;

    [SerializeField]
    private Color button3DOnMaterial;
    [SerializeField]
    private Color button3DOffMaterial;

    [SerializeField]
    private bool test;

    [SerializeField]
    private List<Deviation> testList;

    private bool equipmentCheck = true;

    //Getter
    public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }

    public bool EquipmentCheck
    {
        get { return equipmentCheck; }
        set { equipmentCheck = value; }
    }

    public Color Button3DOnMaterial
    {
        get
        {
            return button3DOnMaterial;
        }

        set
        {
            button3DOnMaterial = value;
        }
    }

    public Color Button3DOffMaterial
    {
        get
        {
            return button3DOffMaterial;
        }

        set
        {
            button3DOffMaterial = value;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A later GameManager destroys its own GameObject, so Instance keeps pointing at the
            // first one.
            Destroy(gameObject);
        }

        if (deviationPicker == null)
        {
            deviationPicker = gameObject.GetComponent<DeviationPicker>();
        }

        if (deviationAnswerChecker == null)
        {
            deviationAnswerChecker = gameObject.GetComponent<DeviationAnswerChecker>();
        }
    }

    private void Start()
    {
        // Without a parent object neither branch runs, and pickedWorkCardItems keeps whatever was
        // serialized.
        if (deviationsParentObject != null)
        {
            if (!test)
            {
                sceneDeviationsArray = deviationsParentObject.transform.GetComponentsInChildren<Deviation>();

                if (sceneDeviationsArray != null)
                {
                    sceneDeviationList = new List<Deviation>(sceneDeviationsArray);

                    //Pick deviations to the pool of deviations.
                    pickedWorkCardItems = deviationPicker.GetDeviationObjects(sceneDeviationList);
                }
            }
            else
            {
                if (testList != null)
                {
                    pickedWorkCardItems = deviationPicker.GetDeviationObjects(testList);
                }
            }
        }
    }

    public void CheckAnswers(Tablet tablet)
    {
        // Any exception ends the loop, so entries after the failing one are not checked; only the
        // message is logged.
        try
        {
            for (int i = 0; i < tablet.TabletObjects.Count; i++)
            {
                // Matching is by DeviationType only. The first picked deviation of the same type
                // is checked against the tablet entry, and entries with no match are checked as
                // empty.
                Deviation dev = pickedWorkCardItems.Find(x => x.DeviationSO.DeviationType == tablet.TabletObjects[i].DeviationSO.DeviationType);

                if (dev != null)
                {
                    deviationAnswerChecker.CheckUserAnswer(tablet.TabletObjects[i], dev);
                }
                else
                {
                    deviationAnswerChecker.CheckEmptyDeviation(tablet.TabletObjects[i]);
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError("GameManager - CheckAnswers: " + e.Message);
        }
    }
}
