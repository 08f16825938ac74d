/*
 * Keeps a ring buffer of the last 180 frames, each 111 floats plus 25 animation-state ints, and
 * starts with every slot filled from the first frame.
 */
using UnityEngine;


public class Replay {
	
	private static int magicNum = 180; //180 frames, 30fps, 6seconds
	private const int framesPerSecond = 30;
	private const int secondsReply = 6;
	
	private int count; //index to store in the correct position
	
	private float[][] frames = new float[magicNum][]; //stores player in 180 frames for 6 seconds
	private int[][] animatinStates = new int[magicNum][]; //stores player in 180 states for 6 seconds
	
	public Replay(float[] initFrame, int[] initAnimState)
	{
		 for (int i = 0; i < magicNum; ++i)
		 {
		 	frames[i] = new float[7*3+90];
		 	animatinStates[i] = new int[25];
		 	System.Array.Copy(initFrame, frames[i], 7*3+90);
		 	System.Array.Copy(initAnimState, animatinStates[i],25);
		 }
	}
	
	public float[] getFrame(int num)
	{
		// count is the next slot to write and so the oldest entry, which makes 0 the oldest and
		// 179 the newest. Example: count 5 and num 0 read slot 5.
		num = (count + num) % magicNum;
		return frames[num];
	}
	
	public int[] getAnimState(int num)
	{
		num = (count + num) % magicNum;
		return animatinStates[num];
	}
	
	public int size()
	{
		return magicNum;
	}
	
	public void setFrame(float[] frame, int[] animState)
	{
		// Copies into the arrays already stored, so arrays handed out by getFrame are overwritten
		// about 180 calls later.
		System.Array.Copy(frame, frames[count%magicNum], 7*3+90);
		System.Array.Copy(animState, animatinStates[count%magicNum], 25);
		count = (count + 1) %magicNum;
		
	}
	
}
