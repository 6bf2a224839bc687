/*
 * Draws a settlement's agent roster as text onto a host window item. The constructor stores the
 * host display and the origin and loads the "Pericles" font. drawItem casts the inherited
 * worldObject to Settlement, writes the agent count, then writes three lines per agent: role,
 * dominant ideology and dominant goal. worldObject starts null, so a Settlement must be assigned
 * before the first draw or the cast result is null and getAgents throws.
 */
using System.Linq;
using Mandate.World;
using Mandate.Window_System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics; 
using Mandate.World.Agent_Logic;


namespace Mandate.Display_System
{
    class SettlementAgentDisplayMenu : ObjectDisplayMenu
    {

        private SpriteFont spriteFont;
        /// <summary>
        /// Host that does the actual text drawing; every line this menu shows goes through its
        /// drawItemText.
        /// </summary>
        private WindowItem homeObjectDisplay; 

        public SettlementAgentDisplayMenu(WorldObjectDisplay homeItem, Vector2 origin)
        {
            worldObject = null;
            originCoord = origin;
            homeObjectDisplay = homeItem;

            spriteFont = Program.getGame().Content.Load<SpriteFont>("Pericles");
        }



        protected override void drawItem()
        {
            Settlement homeSettlement = (Settlement)worldObject;

            string settlementAgents = "Agents: " + homeSettlement.getAgents().Count;
            homeObjectDisplay.drawItemText(spriteFont, settlementAgents, new Vector2(5.0f, 110.0f) + originCoord);

            // Each agent takes 75 pixels of height. The first agent's role is at (5,140), its
            // ideology indented to (55,160), its goal at (55,180), and the next agent's role at
            // (5,215) once X is reset.
            Vector2 mobileDispl = new Vector2(5.0f, 140.0f);
            for (int i = 0; i < homeSettlement.getAgents().Count; i++)
            {
                string agentType = "";
                string agentIdeology = "Ideology: ";
                string agentGoal = "Goal: ";

                Agent currentAgent = homeSettlement.getAgents().ElementAt(i);

                // The role checks are independent, so an agent whose role is none of these four
                // types gets an empty type line while its other two lines still draw.
                if (currentAgent.getAgentRole() is SovereignRole)
                    agentType += "Sovereign";
                if (currentAgent.getAgentRole() is PrefectRole)
                    agentType += "Prefect";
                if (currentAgent.getAgentRole() is MinisterRole)
                    agentType += "Minister";
                if (currentAgent.getAgentRole() is GeneralRole)
                    agentType += "General";

                agentIdeology += currentAgent.getAgentMotivation().findLargestIdeology();
                agentGoal += currentAgent.getAgentMotivation().findLargestGoal();

                homeObjectDisplay.drawItemText(spriteFont, agentType, mobileDispl + originCoord);
                mobileDispl.Y += 20;
                mobileDispl.X += 50;
                homeObjectDisplay.drawItemText(spriteFont, agentIdeology, mobileDispl + originCoord);
                mobileDispl.Y += 20;
                homeObjectDisplay.drawItemText(spriteFont, agentGoal, mobileDispl + originCoord);
                mobileDispl.Y += 35;
                mobileDispl.X -= 50;
            }

        }
    }
}
