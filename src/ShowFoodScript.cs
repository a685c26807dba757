/*
 * Shows one food item at a time from a shared stock. Picking a food takes one unit from
 * FoodStockScript at once, so the shown item is reserved. HideFoods clears the current food and
 * calls NewFood, which takes the first food type with stock left, in a fixed order. If the object
 * is destroyed while a food is shown, that unit goes back to stock.
 */
using UnityEngine;

public class ShowFoodScript : MonoBehaviour {

    /// <summary>
    /// The index is the enum value minus one: candy uses 0 and iceCream uses 8, so nine objects are
    /// needed.
    /// </summary>
    public GameObject[] allFoods;
    /// <summary>
    /// none means nothing is shown. NewFood only picks a food while currFood is none.
    /// </summary>
    public foods currFood;
    public Animator anim;

    private FoodStockScript foodStock;

    public enum foods {
        none,
        candy,
        dragon,
        carrot,
        lollipop,
        banana,
        rice,
        bambouCake,
        fruitDish,
        iceCream,
    }

    private void Awake() {
        foodStock = GameObject.Find("FoodStock").GetComponent<FoodStockScript>();
    }

    private void Start() {

    }

    private void Update() {

    }

    public void HideFoods() {
        foreach (GameObject tmpObj in allFoods) {
            tmpObj.SetActive(false);
        }

        removeOneFood(currFood);
        // This has to be reset before NewFood, or NewFood returns at once and no next food
        // appears.
        currFood = foods.none;
        NewFood();
    }

    public void NewFood() {
        // Dont have to
        if (currFood != foods.none) return;

        // The first type with stock above zero wins. For example, with candy at 0 and dragon fruit
        // at 2, dragon is shown and its stock drops to 1.
        if (foodStock.MyCandy > 0) Show(foods.candy);
        else if (foodStock.MyDragonFruit > 0) Show(foods.dragon);
        else if (foodStock.MyCarrot > 0) Show(foods.carrot);
        else if (foodStock.MyLollipop > 0) Show(foods.lollipop);
        else if (foodStock.MyBanana > 0) Show(foods.banana);
        else if (foodStock.MyRice > 0) Show(foods.rice);
        else if (foodStock.MyBambouCake > 0) Show(foods.bambouCake);
        else if (foodStock.MyFruitDish > 0) Show(foods.fruitDish);
        else if (foodStock.MyIceCream > 0) Show(foods.iceCream);
    }

    /// <summary>
    /// Show does not check stock itself. NewFood checks it first. With foods.none, no object is
    /// shown, but the popup animation still plays.
    /// </summary>
    public void Show(foods newFood) {

        if(newFood == foods.candy) {
            allFoods[0].SetActive(true);
            foodStock.MyCandy--;
        } else if(newFood == foods.dragon) {
            allFoods[1].SetActive(true);
            foodStock.MyDragonFruit--;
        } else if (newFood == foods.carrot) {
            allFoods[2].SetActive(true);
            foodStock.MyCarrot--;
        } else if (newFood == foods.lollipop) {
            allFoods[3].SetActive(true);
            foodStock.MyLollipop--;
        } else if (newFood == foods.banana) {
            allFoods[4].SetActive(true);
            foodStock.MyBanana--;
        } else if (newFood == foods.rice) {
            allFoods[5].SetActive(true);
            foodStock.MyRice--;
        } else if (newFood == foods.bambouCake) {
            allFoods[6].SetActive(true);
            foodStock.MyBambouCake--;
        } else if (newFood == foods.fruitDish) {
            allFoods[7].SetActive(true);
            foodStock.MyFruitDish--;
        } else if (newFood == foods.iceCream) {
            allFoods[8].SetActive(true);
            foodStock.MyIceCream--;
        }

        anim.Play("food_popup");
        currFood = newFood;
    }

    /// <summary>
    /// A food that is shown but not eaten was already taken from stock, so it is given back here.
    /// </summary>
    private void OnDestroy() {
        if (currFood == foods.candy) {
            foodStock.MyCandy++;
        } else if (currFood == foods.dragon) {
            foodStock.MyDragonFruit++;
        } else if (currFood == foods.carrot) {
            foodStock.MyCarrot++;
        } else if (currFood == foods.lollipop) {
            foodStock.MyLollipop++;
        } else if (currFood == foods.banana) {
            foodStock.MyBanana++;
        } else if (currFood == foods.rice) {
            foodStock.MyRice++;
        } else if (currFood == foods.bambouCake) {
            foodStock.MyBambouCake++;
        } else if (currFood == foods.fruitDish) {
            foodStock.MyFruitDish++;
        } else if (currFood == foods.iceCream) {
            foodStock.MyIceCream++;
        }
    }

    private void removeOneFood(foods newFood) {
    }
}
