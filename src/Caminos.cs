/*
 * Switches path markers. Add runs an ArrowDirection on this object if there is one, shows the exit
 * path and, when deleteInitAtEnding is set, destroys the entry path. Delete destroys the entry
 * path and otherObjects. Every reference is null-checked, so unset fields are skipped.
 */
using UnityEngine;

public class Caminos : MonoBehaviour
{
    public Transform caminoEntradaSituacion;
    public Transform caminoSalidaSituacion;
    public Transform otherObjects;
    public bool deleteInitAtEnding;

    public void Add()
    {
        ArrowDirection arrow = GetComponent<ArrowDirection>();
        if(arrow)
        {
            arrow.Run();
        }
        
        if(caminoSalidaSituacion)
        {
            caminoSalidaSituacion.gameObject.SetActive(true);

            if(deleteInitAtEnding && caminoEntradaSituacion)
            {
                Destroy(caminoEntradaSituacion.gameObject);
            }
        }
    }
    
    public void Delete()
    {
        if(caminoEntradaSituacion)
        {
            Destroy(caminoEntradaSituacion.gameObject);
        }

        if(otherObjects)
        {
            Destroy(otherObjects.gameObject);
        }
    }
}
