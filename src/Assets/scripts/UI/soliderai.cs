/*
 * Drives a friendly unit through a small state machine keyed to the game state read from the
 * contrlgame on "gamemanager". Each frame it refreshes the list of "diren" objects, clamps its own
 * position to the play area and then steps the state. In the HIT phase it goes from STAND to
 * SOUSUO, walking toward the nearest enemy, and then to ATTACK. Trigger callbacks supply the
 * collider references those states test. Bullets (zidanscript) call findlessdi and reset
 * solider_state when their target's bar empties.
 */
using UnityEngine;

public class soliderai : MonoBehaviour {//己方角色的ai脚本
    private bool bool_zy;
    public Animator ani;
    private contrlgame cg;
    private contrlgame.gamestate gs;
    private GameObject[] alldi;
    /// <summary>
    /// Position of the enemy box collider seen in the latest OnTriggerEnter.
    /// </summary>
    public Vector3 drpos;
    private GameObject dr_go;
    /// <summary>
    /// Cached result of findlessdi; when the enemy array is empty the previous nearest enemy is
    /// returned unchanged.
    /// </summary>
    private GameObject lessdi;
    /// <summary>
    /// Set by OnTriggerEnter; STAND checks it to choose between attacking in place and searching.
    /// </summary>
    private Collider cccol;
    private lifetiaoscript lifet;
    private bool isdead;
    private zidanscript zdc;
    /// <summary>
    /// Latest enemy box collider reported by OnTriggerStay; SOUSUO takes it as the target and
    /// ATTACK drops back to SOUSUO while it is null.
    /// </summary>
    private Collider stayco;
    private float w;

    /// <summary>
    /// Play-area bounds used by fanweixianzhi: x stays in [-24, 16] and z in [-8, 16].
    /// </summary>
    private int xmax = 16;
    private int zmax = 16;
    private int xmin = -24;
    private int zmin = -8;


    public enum soliderState//主角的四种状态 站立  搜索  攻击  死亡
    {
        STAND,SOUSUO,ATTACK,DEAD
    }
    public soliderState solider_state;

    private enum fangweiqh//和目标在前后的哪方
    {
        QIAN,HOU
    }
    private enum fangweizy
    {
        ZUO,YOU
    }
    /// <summary>
    /// Starts true so the first yidong call enters the x loop; yidong sets it true again after the
    /// z step.
    /// </summary>
    private bool bool_qh=true;

    /*---------状态方法开始-----------*/
    public soliderState getsoliderstate()
    {
        return solider_state;
    }
    public void setsoliderstate(soliderState ss)
    {
        solider_state = ss;
    }
    /*---------状态方法结束-----------*/

	private void Awake()
    {
        // Needs an object named "gamemanager" with a contrlgame; soliderupdate reads the game
        // state from it every frame.
        GameObject go = GameObject.Find("gamemanager");
        cg = go.GetComponent<contrlgame>();
        ani = gameObject.GetComponent<Animator>();
        alldi = GameObject.FindGameObjectsWithTag("diren");
        // Turns off the first Collider on the object; the READY branch of soliderupdate later
        // enables the BoxCollider explicitly.
        transform.GetComponent<Collider>().enabled = false;
    }
	private void Start () {
        
	}
	
	private void Update () {
        // Refreshed before movement and state handling so findlessdi sees enemies spawned or
        // destroyed since the last frame.
        alldi = GameObject.FindGameObjectsWithTag("diren");//每帧更新敌人数组
        fanweixianzhi();
        soliderupdate();
    }

    private void soliderupdate()
    {
        gs = cg.getgamestate();
        if(gs == contrlgame.gamestate.READY)//在开始阶段把角色的球形碰撞关了 打开box碰撞
        {
            transform.GetComponent<SphereCollider>().enabled = false;
            transform.GetComponent<BoxCollider>().enabled = true;
            solider_state = soliderState.STAND;
            changesolider(solider_state);
        }
        if (gs == contrlgame.gamestate.LOAD)//在加载商店界面时把自己的球形碰撞打开
        {
            transform.GetComponent<SphereCollider>().enabled = true;
            solider_state = soliderState.STAND;
        }

        if (gs == contrlgame.gamestate.HIT)
        {
            // Only in HIT does the unit act on its own state.
            switch (solider_state)
            {
                case soliderState.STAND:
                    // cccol is set only on trigger entry, so an enemy already touching the unit
                    // makes it attack without moving.
                    if (cccol != null)
                    {
                        ani.SetBool("standattack", true);
                        solider_state = soliderState.ATTACK;
                    }
                    else
                    {
                        solider_state = soliderState.SOUSUO;
                    }
                    break;

                case soliderState.SOUSUO:
                    if(stayco!=null)
                    {
                        // The target becomes whichever enemy collider last reported OnTriggerStay,
                        // not necessarily the nearest one.
                        dr_go = stayco.gameObject;
                        solider_state = soliderState.ATTACK;
                    }
                    else
                    {
                        changesolider(solider_state);
                    }
                    break;

                case soliderState.ATTACK:                 
                    changesolider(solider_state);
                    break;
            }
        }
        if (gs == contrlgame.gamestate.END)
        {
            // END forces DEAD every frame; changesolider does no animator work for DEAD, so only
            // the state value changes.
            changesolider(soliderState.DEAD);
        }
    }

    /// <summary>
    /// Applies the animator flags for a state and, for SOUSUO, moves one step. The ATTACK branch
    /// may set solider_state back to SOUSUO but still finishes the attack setup in the same call.
    /// </summary>
    private void changesolider(soliderState sls)
    {
        solider_state = sls;
        if(sls==soliderState.STAND)
        {
            ani.SetBool("run", false);
            ani.SetBool("standattack", false);
        }
        if (sls == soliderState.SOUSUO)
        {
            ani.SetBool("run", true);
            ani.SetBool("attack", false);
            ani.SetBool("gethurt", false);
            yidong();
        }
        if (sls == soliderState.ATTACK)
        {
            if(stayco==null)//当脱离持续碰撞区时 转换状态
            {
                solider_state = soliderState.SOUSUO;
            }
            ani.SetBool("run", false);
            if (dr_go != null)
            {
                transform.LookAt(dr_go.transform.position);
                ani.SetBool("attack", true);
            }
        }
        if (sls == soliderState.DEAD)
        {

        }
    }

    /// <summary>
    /// Moves one step toward the nearest enemy, first along local left or right by x side, then
    /// along local forward or back by z side. Each loop exits after one pass because fa and fz
    /// always hold one of their two values. At speed 8 and deltaTime 0.02 each step is 0.16 units.
    /// </summary>
    private void yidong()
    {
        int speed = 8;
        GameObject lessdi = findlessdi();
        fangweiqh fa = qoh(lessdi);
        fangweizy fz = zoy(lessdi);
        while (bool_qh)
        {
            if (fa == fangweiqh.QIAN)//如果目标在角色前方
            {
                transform.Translate(Vector3.left * speed * Time.deltaTime);
                bool_qh = false;
                bool_zy = true;
            }
            if (fa == fangweiqh.HOU)
            {
                transform.Translate(Vector3.right * speed * Time.deltaTime);
                bool_qh = false;
                bool_zy = true;
            }
        }

        while (bool_zy)
        {
            if (fz == fangweizy.YOU)
            {
                transform.Translate(Vector3.forward * speed * Time.deltaTime);
                bool_qh = true;
                bool_zy = false;
            }
            if (fz == fangweizy.ZUO)
            {
                transform.Translate(Vector3.back * speed * Time.deltaTime);
                bool_qh = true;
                bool_zy = false;
            }
        }
    }

    /// <summary>
    /// Linear scan for the closest enemy. With &lt;= ties go to the later index: distances 5, 3, 3
    /// select index 2.
    /// </summary>
    public GameObject findlessdi()
    {
        if(alldi!=null && alldi.Length > 0)
        {
            float minnum = 100000;
            int lessnum = 0;
            for (int i = 0; i < alldi.Length; i++)
            {
                float dis = Vector3.Distance(gameObject.transform.position, alldi[i].transform.position);
                if (dis <= minnum)
                {
                    minnum = dis;
                    lessnum = i;
                }
            }
            lessdi = alldi[lessnum];
        }
        return lessdi;
    }
    /// <summary>
    /// Returns HOU when the target's world x is larger than this unit's, and QIAN otherwise,
    /// including equal x.
    /// </summary>
    private fangweiqh qoh(GameObject tar)
    {
        fangweiqh fa = fangweiqh.QIAN;
        if (tar.transform.position.x > transform.position.x)
        {
            fa = fangweiqh.HOU;
        }
        if (tar.transform.position.x < transform.position.x)
        {
            fa = fangweiqh.QIAN;
        }
        return fa;
    }
    /// <summary>
    /// Returns ZUO when the target's world z is smaller, and YOU otherwise, including equal z.
    /// </summary>
    private fangweizy zoy(GameObject tar)
    {
        fangweizy fz = fangweizy.YOU;
        if (tar.transform.position.z > transform.position.z)
        {
            fz = fangweizy.YOU;
        }
        if (tar.transform.position.z < transform.position.z)
        {
            fz = fangweizy.ZUO;
        }
        return fz;
    }

    private void fanweixianzhi()
    {
        // Also pins y to 1, so (20, 3, -10) becomes (16, 1, -8).
        transform.position = new Vector3(Mathf.Clamp(transform.position.x,xmin,xmax),1, Mathf.Clamp(transform.position.z,zmin,zmax));
    }

    private void OnTriggerEnter(Collider coll)
    {
        // Only "diren" objects whose collider type name is exactly BoxCollider count.
        if(coll.tag=="diren")
        {
            if (coll.GetType().Name == "BoxCollider")
            {
                cccol = coll;
                drpos = coll.transform.position;
                dr_go = coll.gameObject;
                solider_state = soliderState.ATTACK;
            }
        }
        
    }
    private void OnTriggerStay(Collider coll)
    {
        if(coll.tag=="diren")
        {
            if (coll.GetType().Name == "BoxCollider")
            {
                stayco = coll;
            }            
        }
        // Pushes this unit out from any friendly box collider closer than 4 units.
        if (coll.tag == "friend")
        {
            if (coll.GetType().Name == "BoxCollider")
            {
                float xuan = 4f;
                if (Vector3.Distance(gameObject.transform.position, coll.gameObject.transform.position) < xuan)
                {
                    // Places this unit exactly 4 units from the friend along the line between
                    // them: friend at the origin and self at (0,0,1) puts self at (0,0,4).
                    Vector3 v = (gameObject.transform.position - coll.gameObject.transform.position).normalized;
                    v = v * xuan;
                    gameObject.transform.position = coll.gameObject.transform.position + v;
                }
            }
        }
    }
    private void OnTriggerExit(Collider coll)
    {
    }

    /// <summary>
    /// Returns true when the progress value of the collider's "em_xuetiao" child bar is at or below
    /// 0; that child and its lifetiaoscript must exist.
    /// </summary>
    private bool getxue(Collider coll)
    {
        GameObject xue = coll.transform.FindChild("em_xuetiao").gameObject;
        lifet = xue.GetComponent<lifetiaoscript>();
        GameObject tiao = lifet.gettiao();
        UIProgressBar uipb = tiao.GetComponent<UIProgressBar>();
        if (uipb.value <= 0)
        {
            return true;
        }
        else return false;
    }
    /// <summary>
    /// Same 4-unit push-out as for friends, but against dr_go, which must be set.
    /// </summary>
    private void xianzhidis()
    {
        float xuan = 4f;
        if (Vector3.Distance(gameObject.transform.position, dr_go.transform.position) < xuan)
        {
            Vector3 v = (gameObject.transform.position - dr_go.transform.position).normalized;
            v = v * xuan;
            gameObject.transform.position = dr_go.transform.position + v;
        }
    }
}
