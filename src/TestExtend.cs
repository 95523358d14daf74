/*
 * Console test of upcasting and the as and is operators. A Son stored in Middle and Son variables
 * takes the first branch. A plain Middle cast to Son with as gives null, so the Middle branch
 * logs. The is check holds for a Son.
 */
using UnityEngine;

public class TestExtend : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Father f = new Father();
		Middle m = new Middle();
		Son s= new Son();
		
		Middle m1 = s;
		Son s2 = s;

		if( s2 != null){
			Debug.Log(s2.ToString()+ " Son");
		}else if( m1 != null){
			Debug.Log(m1.ToString()+ " Middle");
		}
		
		
		Son s3 = m as Son;
		Middle m2 = m;
		if( s3 != null){
			Debug.Log(s3.ToString());
		}else if( m2 != null){
			Debug.Log(m2.ToString());
		}
		
		
		if( s is Middle){
			Debug.Log("Son is Father");
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}


class Father{
   private string fatherName="a";
}

class Middle: Father{
   	private string middleName="b";

}


class Son: Middle{
   	  private string sonName="b";

}
