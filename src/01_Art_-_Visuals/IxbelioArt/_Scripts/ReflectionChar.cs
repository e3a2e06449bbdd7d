/*
 * Shows a reflection of the object named "char" while it is inside this trigger. In floor mode
 * (isMirror false) the clone is parented under the character and flipped vertically. In mirror
 * mode, Start computes a mirror line and Update keeps the clone mirrored across it each frame. In
 * both modes the clone's collider and movetest component are disabled and Update drives its
 * Animator from the arrow keys; OnTriggerExit2D removes the clone.
 */
using UnityEngine;

public class ReflectionChar : MonoBehaviour
{
    public GameObject reflectedObj;

    public bool isMirror;
    Vector3 mirroBot;
    GameObject realObj;
    GameObject obj;

    Animator animObj;




    // Start is called before the first frame update
    void Start()
    {
        if(isMirror){
          // The mirror line lies 2 units below the bottom of this object's sprite bounds.
          mirroBot =  new Vector3(transform.position.x,transform.position.y - GetComponent<SpriteRenderer>().bounds.size.y/2, transform.position.z);

          mirroBot.y = mirroBot.y - 2;
        }


    }

    // Update is called once per frame
    void Update()
    {
        if(obj != null){
            if(isMirror){
                // The character's bottom edge is mirrored across mirroBot.y and the clone is
                // raised by half its height. With mirroBot.y 0, character y 10 and sprite height
                // 4, the bottom at 8 maps to -8 and the clone's center to -6.
                obj.transform.position = new Vector3(realObj.transform.position.x,
                (mirroBot.y + (mirroBot.y-(realObj.transform.position.y - realObj.GetComponent<SpriteRenderer>().bounds.size.y/2 ))) + realObj.GetComponent<SpriteRenderer>().bounds.size.y/2, transform.position.z -1);

                if(Input.GetKey(KeyCode.RightArrow)){
                    animObj.SetFloat("moveX", -1);
                    animObj.SetFloat("moveY", 0);
                    obj.GetComponent<SpriteRenderer>().flipX = true;
                }
                
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    animObj.SetFloat("moveX", -1);
                    animObj.SetFloat("moveY", 0);
                    obj.GetComponent<SpriteRenderer>().flipX = false;
                }

                // Up and Down set moveY opposite to the non-mirror branch below. Both horizontal
                // keys set moveX to -1, and only flipX tells them apart.
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    animObj.SetFloat("moveX", 0);
                    animObj.SetFloat("moveY", -1);
                }

                if (Input.GetKey(KeyCode.DownArrow))
                {
                    animObj.SetFloat("moveX", 0);
                    animObj.SetFloat("moveY", 1);
                }


            }else if(!isMirror){
                 if(Input.GetKey(KeyCode.RightArrow)){
                    animObj.SetFloat("moveX", -1);
                    animObj.SetFloat("moveY", 0);
                    obj.GetComponent<SpriteRenderer>().flipX = true;
                }
                
                if (Input.GetKey(KeyCode.LeftArrow))
                {
                    animObj.SetFloat("moveX", -1);
                    animObj.SetFloat("moveY", 0);
                    obj.GetComponent<SpriteRenderer>().flipX = false;
                }

                if (Input.GetKey(KeyCode.UpArrow))
                {
                    animObj.SetFloat("moveX", 0);
                    animObj.SetFloat("moveY", 1);
                }

                if (Input.GetKey(KeyCode.DownArrow))
                {
                    animObj.SetFloat("moveX", 0);
                    animObj.SetFloat("moveY", -1);
                }
            }
        }
                        
    }
  

      private void OnTriggerEnter2D(Collider2D col)
    {

        if(col.name == "char" & !isMirror){

                // The clone is placed below the character by its collider height plus 15 units, at
                // z 3. Because it is parented to the character it follows without per-frame
                // updates, which is why the non-mirror branch of Update only sets animation.
                obj = Instantiate(col.gameObject, new Vector3
                    (col.gameObject.transform.position.x, (
                    col.gameObject.transform.position.y - (col.bounds.size.y + 15f)), 3), Quaternion.identity);
                obj.GetComponent<SpriteRenderer>().sprite = col.gameObject.GetComponent<SpriteRenderer>().sprite;



                obj.transform.SetParent(col.transform);
                obj.GetComponent<SpriteRenderer>().flipY = true;
                obj.GetComponent<SpriteRenderer>().sortingOrder = 0;
                obj.GetComponent<BoxCollider2D>().enabled = false;
                // With its collider off the clone does not fire this trigger itself, and with
                // movetest off that component's logic does not run on it.
                obj.GetComponent<movetest>().enabled = false;

                animObj = obj.GetComponent<Animator>();

        }

        if(col.name == "char" & isMirror){
            // realObj is set only in mirror mode, and it is the object Update mirrors each frame.
            realObj = col.gameObject;


            obj = Instantiate(col.gameObject,
                 new Vector3(col.transform.position.x,
                 (mirroBot.y + (mirroBot.y - (col.transform.position.y - col.GetComponent<SpriteRenderer>().bounds.size.y / 2 ))) +
                    col.GetComponent<SpriteRenderer>().bounds.size.y / 2, (transform.position.z - 1))
                    , Quaternion.identity);

                obj.GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
                obj.GetComponent<SpriteRenderer>().sortingOrder = 0;
               
                obj.transform.localScale = new Vector3(100,100,100);
                obj.GetComponent<BoxCollider2D>().enabled = false;
                obj.GetComponent<movetest>().enabled = false;
                animObj = obj.GetComponent<Animator>();
        }
          
    }




    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.name == "char" & !isMirror)
        {
            // Destroys the character's first child, relying on the clone being child 0. When it
            // is, Unity's overloaded null check makes obj compare equal to null afterwards, which
            // stops Update's work.
            Destroy(col.transform.GetChild(0).gameObject);
        }

        if(col.name == "char" & isMirror){
            Destroy(obj.gameObject);
        }
    }
}
