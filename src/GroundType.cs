public enum GroundType
{
    None, Asphalt, Snowy, Dirten, Wooden, ice, snow, stone, grass, sand, dirt, wood, brick, water, room
}
