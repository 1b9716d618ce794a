/*
 * Player rabbit that hops tile by tile on a 0.32-unit grid. Update drains food and, while alive
 * and not at the goal, move reads the arrow keys, sets hopStart and hopEnd, and steps toward
 * hopEnd with the camera following. OnTriggerEnter2D reacts to tags: Wall and River cancel the
 * hop, Stone extends it, Turtle kills, Toge and Food change the gauge, and Goal ends the stage.
 * OnGUI draws the hunger bar and the clear or game-over screens, and _dead and _goal pick which of
 * dead, Goal or move runs each frame.
 */
using UnityEngine;

public class Rabbit : MonoBehaviour {
  private Vector3 cameraStart=Vector3.zero;
  public const string Wall="Wall";
  public const string Turtle="Turtle";
  public const string Stone="Stone";
  public const string River="River";
  public const string Title="Tittle";
  public const string ninjin="Food";//ninjin
  public const string goal="Goal";
  public const string toge="Toge";
  /// <summary>
  /// Distance per step, 0.32/t, so t steps make one tile; with t=8 each step is 0.04.
  /// </summary>
  private float stepSize;
  public float t;
  /// <summary>
  /// Frame countdown between steps: move steps only at a&lt;=0 and resets it to 3, and Update
  /// decrements it after move, so while hopping a step lands every third frame.
  /// </summary>
  public int a;
  Vector3 direction=Vector3.zero;
  Vector2 hopStart=Vector2.zero;
  Vector2 hopEnd=Vector2.zero;
  Vector2 step=Vector2.zero;
  /// <summary>
  /// Tile offset of the current hop, reused by the Stone case to push hopEnd one more tile the same
  /// way.
  /// </summary>
  Vector2 hopOffset=Vector2.zero;
  /// <summary>
  /// Hunger gauge, capped at 100 when eating; Update starts the death state once it reaches 0 or
  /// below.
  /// </summary>
  public float food;
  /// <summary>
  /// syohi is drained every live frame, and kaihuku is added per Food pickup.
  /// </summary>
  public float syohi;
  public float kaihuku;
  public Rigidbody2D rb;
  public Animator ani;
  public SpriteRenderer spr;
  public GameObject camera;
  public GameObject clear;
  public GameObject blood;
  public GameObject rabbit;
  //テストを楽にするシリアライズ変数
   public GameObject map;
  public bool debug;//コンティニューを作るまでのコード
  public bool debug_gameover;//ゲームオーバー時の分解
  //SE
  public AudioClip asioto;
  public AudioClip sibo;
  public AudioClip jump;
  public AudioClip BGM;
  public AudioClip Clear;
  public AudioClip gameover_B;
  public AudioClip togeE;
  public AudioSource sound;
  //変数
  public float togeheri;
  public float jumplos;

  /// <summary>
  /// True while a hop is in progress; arrow input is ignored until it clears.
  /// </summary>
  private bool wait=false;
  bool firstDeadFrame=true;
  [System.NonSerialized]
  public Animator animator;
  int deadGuiCount;
  GUIStyle sty;
  [SerializeField]
  public Texture ninjinber;
  [SerializeField]
  public Texture ninjinheriber;
  [SerializeField]
  public Texture ninjinhanbun;
  [SerializeField]
  public Texture gameclear;
  [SerializeField]
  public Texture gameover;
  /// <summary>
  /// rect[i] is the slot of icon i, 32 pixels apart; rect2 holds the same slots for overlays,
  /// except rect2[0], which Start sets from x1, y1, x2, y2.
  /// </summary>
  Rect[] rect=new Rect[10];
  Rect[] rect2=new Rect[10];
  public float x1;
  public float x2;//空腹ゲージ
  public float y1;
  public float y2;
  bool _goal=false;
  public bool _dead=false;
  public string nextstage;
  void Start() {
    stepSize=0.32f/t;
    hopStart=this.transform.position;
    // hopStart and hopEnd start equal to the spawn point, so a Wall hit before any move snaps back
    // to where it already is.
    this.transform.position=hopEnd=hopStart;
    // Camera z is -2 so it stays in front of the sprites; cameraStart keeps this z for later
    // snap-backs.
    camera.transform.position=new Vector3(this.transform.position.x,this.transform.position.y,-2f);
    cameraStart=camera.transform.position;

    //アニメーションのコンポーネントを入れる。
    animator=GetComponent<Animator>();
    //空腹

    for(int i=0;i<10;i++) {
      rect[i]=new Rect(0+32*i,0,(i+1)*32,32);
      rect2[i]=new Rect(0+32*i,0,(i+1)*32,32);

    }
    rect2[0]=new Rect(x1,y1,x2,y2);
 // Found by name so dead can call ExplodeField on it.
 map=GameObject.Find("MapParent");
    // The looping music object is named "BGM" so Goal handling and dead can find it and stop it.
    GameObject BGM=new GameObject("BGM");
    AudioSource BGMPlayer=BGM.AddComponent<AudioSource>();

    BGMPlayer.clip=this.BGM;
    BGMPlayer.loop=true;
    BGMPlayer.Play();


  }
  void OnTriggerEnter2D(Collider2D coll) {
    if(_dead) {
      return;
    }
    // A Wall or River cancels the hop: rabbit and camera go back to where the hop began.
    if(coll.gameObject.tag == Wall||coll.gameObject.tag==River) {
      wait=false;
      this.transform.position=hopStart;
      camera.transform.position=cameraStart;
      animator.SetBool("move",false);

    }
    if(coll.gameObject.tag==Stone) {
      sound.clip=jump;
      sound.Play();
      // A stone lengthens the hop by one more tile in the same direction, at a cost of jumplos
      // food.
      hopEnd+=hopOffset;
      food-=jumplos;
    }
    // A turtle only kills before the goal is reached.
    if(coll.gameObject.tag==Turtle&&!_goal) {
      _dead=true;

    }
    if(coll.gameObject.tag==toge) {

      sound.clip=togeE;
      sound.Play();
      food-=togeheri;

    }
    //餌
    if(coll.gameObject.tag==ninjin) {
      food+=kaihuku;
      // For example, food 95 with kaihuku 20 gives 115, clipped to 100.
      if(food>=100) {
        food=100;
      }
      Destroy(coll.gameObject);
    }
    if(coll.gameObject.tag==goal) {
      GameObject bgm=GameObject.Find("BGM");
      AudioSource audio=bgm.GetComponent<AudioSource>();
      audio.Stop();
      sound.clip=Clear;
      sound.Play();
      Instantiate(clear,this.transform.position,this.transform.rotation);

      // Snapping onto the goal and setting _goal stops move from running, so Goal handles input
      // from now on.
      this.transform.position=coll.gameObject.transform.position;
      _goal=true;
    }


  }
  void OnGUI() {
    //ゴール.
    if(_goal) {
      Rect r=new Rect(200,300,800,100);

      Rect r2=new Rect(80,40,480,320);

      sty=new GUIStyle();
      sty.fontSize=15;
      sty.normal.textColor=Color.white;
      GUI.Label(r2,gameclear);

      GUI.Label(r,"Ｚで次のステージ",sty);



    }
    //空腹表示
    if(!_dead&&!_goal) {
      // All ten full icons are drawn first; icons from the left are then overdrawn as food falls.
      GUI.Label(rect[0],ninjinber);
      GUI.Label(rect[1],ninjinber);
      GUI.Label(rect[2],ninjinber);
      GUI.Label(rect[3],ninjinber);
      GUI.Label(rect[4],ninjinber);
      GUI.Label(rect[5],ninjinber);
      GUI.Label(rect[6],ninjinber);
      GUI.Label(rect[7],ninjinber);
      GUI.Label(rect[8],ninjinber);
      GUI.Label(rect[9],ninjinber);
      // Icon k turns half at food <= 95-10k and empty at <= 90-10k. With food 72, icons 0 and 1
      // are empty, icon 2 is half and the rest stay full.
      if(food<=95) {
        GUI.Label(rect2[0],ninjinhanbun);

        if(food<=90) {
          GUI.Label(rect2[0],ninjinheriber);

        }
      }
      if(food<=85) {
        GUI.Label(rect2[1],ninjinhanbun);

        if(food<=80) {
          GUI.Label(rect2[1],ninjinheriber);

        }
      }
      if(food<=75) {
        GUI.Label(rect2[2],ninjinhanbun);

        if(food<=70) {
          GUI.Label(rect2[2],ninjinheriber);

        }
      }
      if(food<=65) {
        GUI.Label(rect2[3],ninjinhanbun);

        if(food<=60) {
          GUI.Label(rect2[3],ninjinheriber);

        }
      }
      if(food<=55) {
        GUI.Label(rect2[4],ninjinhanbun);

        if(food<=50) {
          GUI.Label(rect2[4],ninjinheriber);

        }
      }
      if(food<=45) {
        GUI.Label(rect2[5],ninjinhanbun);

        if(food<=40) {
          GUI.Label(rect2[5],ninjinheriber);

        }
      }
      if(food<=35) {
        GUI.Label(rect2[6],ninjinhanbun);

        if(food<=30) {
          GUI.Label(rect2[6],ninjinheriber);

        }
      }
      if(food<=25) {
        GUI.Label(rect2[7],ninjinhanbun);

        if(food<=20) {
          GUI.Label(rect2[7],ninjinheriber);

        }
      }
      if(food<=15) {
        GUI.Label(rect2[8],ninjinhanbun);

        if(food<=10) {
          GUI.Label(rect2[8],ninjinheriber);

        }
      }
      // The last icon only reaches half; at 0 food Update has already set _dead.
      if(food<=5) {
        GUI.Label(rect2[9],ninjinhanbun);

      }
    }
    if(_dead) {
      // deadGuiCount counts OnGUI calls, which can come several per frame, so the game-over screen
      // waits about 100 GUI events and not a fixed time.
      deadGuiCount++;
      if(deadGuiCount>=100) {
        sty=new GUIStyle();
        sty.normal.textColor=Color.white;
        sty.fontSize=20;
        Rect r=new Rect(200,300,800,100);
        Rect r2=new Rect(200,350,800,100);
        Rect r3=new Rect(80,40,480,320);

        GUI.Label(r3,gameover);
        GUI.Label(r,"Ｚでやり直す",sty);
        GUI.Label(r2,"Cでタイトル",sty);


      }
    }
  }

  void Update() {
    //タイトル画面に戻る
    if(Input.GetKey(KeyCode.Escape)) {
      Application.LoadLevel(Title);
    }
    // Checked before the branch below, so death handling starts in the frame the gauge runs out.
    if(food<=0) {
      _dead=true;
    }
    if(_dead) {
      dead();
    }
    else if(_goal) {
      Goal();
    }
    else {
      move();
      // direction.z set by move turns the sprite to face the hop.
      transform.rotation=Quaternion.Euler(direction);
      a--;
      // Drain happens only on live frames, not while dead or at the goal.
      food-=syohi;
    }


  }
  void dead() {
    a=100;

    // firstDeadFrame makes the death sound, blood and BGM stop happen on the first dead frame only.
    if(firstDeadFrame) {
      sound.clip=sibo;
      sound.Play();
      GameObject bgm=GameObject.Find("BGM");
      AudioSource audio=bgm.GetComponent<AudioSource>();

      Instantiate(blood,this.transform.position,this.transform.rotation);
      //ウサギがギミックになる。
      if(debug_gameover)
        map.GetComponent<MapParent>().ExplodeField();
      audio.Stop();
      firstDeadFrame=false;
    }
    // Runs every dead frame; Z reloads the current level and C goes to the title scene.
    spr.enabled=false;
    ani.enabled=false;
    if(Input.GetKey(KeyCode.Z)) {
      Application.LoadLevel(Application.loadedLevelName);

    }
    if(Input.GetKey(KeyCode.C)) {
      Application.LoadLevel(Title);
    }
  }
  void Goal() {
    // With no nextstage set, Z does nothing at the goal.
    if(!string.IsNullOrEmpty(nextstage)) {
      if(Input.GetKey(KeyCode.Z))
        Application.LoadLevel(nextstage);
    }
  }
  void move() {

    // One key is taken per hop, checked in the order Up, Down, Right, Left.
    if(!wait) {
      step=Vector3.zero;
      // Up faces 0 degrees about z, Down 180, Right -90 and Left 90.
      if(Input.GetKey(KeyCode.UpArrow)) {
        direction.z=0;
        wait=true;
        hopStart=transform.position;
        cameraStart=camera.transform.position;
        hopOffset=new Vector2(0,0.32f);
        hopEnd=hopStart+new Vector2(0,0.32f);
        // Only the moving axis gets a speed; step is cleared above, so the other axis stays 0.
        step.y=stepSize;
        animator.SetBool("move",true);
      }
      else if(Input.GetKey(KeyCode.DownArrow)) {
        direction.z=180;
        wait=true;
        hopStart=transform.position;
        cameraStart=camera.transform.position;
        hopOffset=new Vector2(0,-0.32f);
        hopEnd=hopStart+new Vector2(0,-0.32f);
        step.y=-stepSize;
        animator.SetBool("move",true);
      }
      else if(Input.GetKey(KeyCode.RightArrow)) {
        direction.z=-90;
        wait=true;
        hopStart=transform.position;
        cameraStart=camera.transform.position;
        hopOffset=new Vector2(0.32f,0);
        hopEnd=hopStart+new Vector2(0.32f,0);
        step.x=stepSize;
        animator.SetBool("move",true);
      }
      else if(Input.GetKey(KeyCode.LeftArrow)) {
        direction.z=90;
        wait=true;
        hopStart=transform.position;
        cameraStart=camera.transform.position;
        hopOffset=new Vector2(-0.32f,0);
        hopEnd=hopStart+new Vector2(-0.32f,0);
        step.x=-stepSize;
        animator.SetBool("move",true);
      }
    }
    //RawVector3はそのままなので一回VECTOR２に戻してる。
    if(wait) {
      // A hop ends within 0.01 of the target, and the position snaps to hopEnd so rounding errors
      // do not build up.
      if((Mathf.Abs(hopEnd.x-this.transform.position.x)<=0.01f&&Mathf.Abs(hopEnd.y-this.transform.position.y)<=0.01f)||
        (debug&&Input.GetKey(KeyCode.C))) {
        //音を再生する
        sound.clip=asioto;
        sound.Play();
        transform.position=hopEnd;
        // The camera follows the snapped tile and keeps its own z from cameraStart.
        camera.transform.position=new Vector3(hopEnd.x,hopEnd.y,cameraStart.z);
        wait=false;
        animator.SetBool("move",false);
      }
      else {
        // Steps only when the countdown is spent; with t=8 a hop takes 8 steps, about 24 frames.
        if(a<=0) {
          transform.position+=new Vector3(step.x,step.y,0);
          camera.transform.position+=new Vector3(step.x,step.y,0);
          a=3;
        }
      }
    }
  }
}
