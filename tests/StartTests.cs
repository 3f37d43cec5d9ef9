/*
 * Drives the game from the main menu into level 1, checks its targets and the first customer's
 * single apple juice order, then serves that order.
 */
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void Level1FromTheMenuServesTheFirstTutorialOrder()
	{
		Host.Launch("MainMenu", 0);
		Run("click Level1 onPress", "wait 1");
		Assert.Equal(new[] { "180", "4" }, new[] { Text("targetLevelTime"), Text("targetLevelCustomers") });
		Assert.Equal(7, GameManager.instance.totalCustomersToSend);
		Run("click GuiAnimScript targetOkButton", "wait 4");
		CharacterScript customer = GameManager.instance.customersOnTable[0].GetComponent<CharacterScript>();
		Assert.Equal(new[] { OrderTypeEnum.AppleJuice }, customer.customerOrders);
		// Dragging the drink onto the customer empties its order grid and counts one happy
		// customer.
		Run("drag AppleJuice " + customer.name, "wait 2");
		Assert.Equal(0, customer.orderGrid.transform.childCount);
		Assert.Equal("1", Text("happyCustomersLabel"));
	}
}
