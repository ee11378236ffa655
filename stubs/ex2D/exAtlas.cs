// Stand-in for ex2D's atlas asset (ex2D can't be had here): an empty type.
public class exAtlas { }
