/*
 * Rank reply: the HttpBody fields plus data holding a single percentage.
 */
using UnityEngine;

public class UserRankResponse : HttpBody
{
    public RankInfo data;
}
public class RankInfo
{
    public float percentage;
}
